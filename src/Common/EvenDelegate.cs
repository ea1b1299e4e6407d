/*
 * Declares a generic callback type that takes one argument of any type T and returns nothing.
 */
using UnityEngine;
namespace Common
{
    public delegate void EvenDelegate<T>(T t);
}
