/*
 * Entry component whose Awake starts the application facade.
 */
using System.Net.Sockets;
using LuaInterface;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace LuaFramework {
    public class Main : MonoBehaviour {
        void Awake() {
            AppFacade.Instance.StartUp();
        }
     
    }
}
