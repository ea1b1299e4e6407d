/*
 * Forwards Unity trigger and collision callbacks on this GameObject to Lua functions stored in
 * public fields, which Lua code assigns. Any field left null turns its event into a no-op, and
 * each handler is called on every matching physics event, including every frame of a Stay event.
 */
using UnityEngine;
using LuaInterface;

public class TemLuaClollision : MonoBehaviour
{
    /// <summary>
    /// Trigger handlers receive the other Collider; collision handlers receive the Collision object
    /// with its contact data.
    /// </summary>
    public LuaFunction TriggerEnterFun;
    public LuaFunction TriggerExitFun;
    public LuaFunction TriggerStayFun;
    public LuaFunction CollisionEnterFun;
    public LuaFunction CollisionExitFun;
    public LuaFunction CollisionStayFun;


    private void OnTriggerEnter(Collider collider)
    {
        if (TriggerEnterFun != null)
        {
            TriggerEnterFun.Call<Collider>(collider);
        }
    }

    private void OnTriggerExit(Collider collider)
    {
        if (TriggerExitFun != null)
        {
            TriggerExitFun.Call<Collider>(collider);
        }
    }

    private void OnTriggerStay(Collider collider)
    {
        if (TriggerStayFun != null)
        {
            TriggerStayFun.Call<Collider>(collider);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (CollisionEnterFun != null)
        {
            CollisionEnterFun.Call<Collision>(collision);
        }
    }

    private void OnCollisionExit(Collision collision)
    {
        if (CollisionExitFun != null)
        {
            CollisionExitFun.Call<Collision>(collision);
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        if (CollisionStayFun != null)
        {
            CollisionStayFun.Call<Collision>(collision);
        }
    }
}
