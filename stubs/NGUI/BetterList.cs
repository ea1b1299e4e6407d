// Stand-in for NGUI's BetterList<T>: a list over a public buffer with a size.
using System;
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
    public T[] buffer;
    public int size;

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public void Add(T item)
    {
        if (buffer == null || size == buffer.Length)
        {
            Array.Resize(ref buffer, buffer == null ? 32 : buffer.Length * 2);
        }
        buffer[size++] = item;
    }

    public bool Remove(T item)
    {
        int i = buffer == null ? -1 : Array.IndexOf(buffer, item, 0, size);
        if (i < 0)
        {
            return false;
        }
        size--;
        Array.Copy(buffer, i + 1, buffer, i, size - i);
        buffer[size] = default(T);
        return true;
    }

    public void Clear()
    {
        size = 0;
    }

    public IEnumerator<T> GetEnumerator()
    {
        for (int i = 0; i < size; i++)
        {
            yield return buffer[i];
        }
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
}
