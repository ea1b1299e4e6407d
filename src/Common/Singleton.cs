/*
 * Creates T once in its static initializer and serves it through Instance; the base constructor
 * throws SingletonException once an instance exists, so any later new T() fails.
 */
using System;
using Common;

namespace Common
{
    public abstract class Singleton<T> where T : class, new()
    {
        private static T _instance = new T();
        private static object locker = new object();
        public static T Instance { get { lock (locker) { if (_instance == null) { _instance = new T(); } return _instance; } } }
        protected Singleton() { if (_instance != null) { throw new SingletonException("This " + typeof(T).ToString() + " Singleton Instance is not null !!!"); } }
        public virtual void Init() { }
        public virtual void Collect() { }
    }

    public class SingletonException : Exception
    {
        public SingletonException(string msg) : base(msg) { }
    }
}
