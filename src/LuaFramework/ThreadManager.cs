/*
 * Runs queued actions either on Unity's main thread or on thread-pool threads. Callers add actions
 * through the two static Run methods, each queue guarded by its own lock. Update runs at most one
 * main-thread action per frame. A background thread, started in Start, hands at most one queued
 * action to the thread pool every 50 ms. OnDestroy stops that loop by clearing the thread field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

namespace LuaFramework {
    /// <summary>
    /// 线程管理
    /// </summary>
    public class ThreadManager : Manager {
        //实例化一个线程
        Thread thread;


        /// <summary>
        /// Separate locks let main-thread and any-thread enqueueing proceed without blocking each
        /// other.
        /// </summary>
        protected static UnityEngine.Object r_lockObject = new UnityEngine.Object();
        protected static UnityEngine.Object m_lockObject = new UnityEngine.Object();

        static Queue<System.Action> anyevents = new Queue<System.Action>();
        static Queue<System.Action> mainevents = new Queue<System.Action>();

        //线程开启
        void Awake() {
            thread = new Thread(OnUpdate);
            ThreadPool.SetMinThreads(1, 1);//设置线程池线程数
            ThreadPool.SetMaxThreads(5, 5);//设置线程池线程数
        }

        /// <summary>
        /// 将任务在主线程中运行
        /// </summary>
        /// <param name="ac"></param>
        public static void RunByMainThread(System.Action ac) {
            lock (m_lockObject) {
                mainevents.Enqueue(ac);
            }
        }

        /// <summary>
        /// 将任务在任意线程中运行
        /// </summary>
        /// <param name="ac"></param>
        public static void RunByAnyThread(System.Action ac) {
            lock (r_lockObject) {
                anyevents.Enqueue(ac);
            }
        }

        //线程启动
        void Start() {
            thread.Start();
        }

        /// <summary>
        /// 在任意线程中执行
        /// </summary>
        void OnUpdate() {
            // Runs until OnDestroy.
            while (thread != null) {

                lock (r_lockObject) {
                    if (anyevents.Count > 0) {
                        var e = anyevents.Dequeue();

                        try {
                            // The action runs later on a pool thread, so exceptions it throws
                            // escape this try; the catch covers only a failure to queue it.
                            ThreadPool.QueueUserWorkItem((obj) => {
                                e();
                            });
                        } catch (System.Exception ex) {
                            Debug.LogError(ex.Message);
                        }
                    }
                }

                //确保线程的休眠
                Thread.Sleep(50);
            }
        }

        /// <summary>
        /// 在主线程中执行
        /// </summary>
        void Update() {
            lock (m_lockObject) {
                // One action per frame, so three queued actions take three frames to finish.
                if (mainevents.Count > 0) {
                    var e = mainevents.Dequeue();
                    try {
                        e();
                    } catch (System.Exception ex) {
                        Debug.LogError(ex.Message);
                    }
                }
            }
        }

        //线程销毁
        void OnDestroy() {
            // Nulling the field ends the background loop's while condition after its current
            // sleep.
            thread = null;
        }
    }


}
