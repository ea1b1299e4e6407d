using System;
using UnityEngine;

namespace LuaFramework {
    /// <summary>
    /// 定时器信息
    /// </summary>
    public class TimerInfo {
        /// <summary>
        /// 唯一Key
        /// </summary>
        public long tick;

        /// <summary>
        /// 注册重复时间的对象使用
        /// </summary>
        public bool stop;

        /// <summary>
        /// 做多个定时器的时候如果该定时器被删除了那就要在队列中删除
        /// </summary>
        public bool delete;

        /// <summary>
        /// 定时器依附的对象，当该对象消亡则该定时器关闭
        /// </summary>
        public UnityEngine.Object target;

        /// <summary>
        /// 使用延时器之前要先注册对象，这是当前注册对象的类名
        /// </summary>
        public string className;

        /// <summary>
        /// tick and stop keep their defaults of 0 and false; only name and owner are set.
        /// </summary>
        public TimerInfo(string className, UnityEngine.Object target) {
            this.className = className;
            this.target = target;

            // A new timer starts out kept in the queue.
            delete = false;
        }
    }
}
