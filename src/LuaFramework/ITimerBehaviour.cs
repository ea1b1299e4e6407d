using UnityEngine;

namespace LuaFramework {
  /// <summary>
  /// 继承这个接口的是为了能让TimerManager统一管理该行为
  /// 
  /// 也为了上层调用更简便
  /// 
  /// </summary> 
  public interface ITimerBehaviour {
    /// <summary>
    /// Driven by TimerManager; it takes no arguments, so per-tick state lives on the implementer.
    /// </summary>
    void TimerUpdate();
  }// End Interface
}// End Namespace
