/*
 * Routes data to handlers registered under a main ID and, optionally, a deputy ID. Each main ID
 * owns a Datas entry holding a Type per deputy ID, a byte-array delegate per deputy ID and one
 * Type for the main ID alone. Registration creates the entry on first use and otherwise overwrites
 * the old handler, so the last registration wins. Dispatch either builds an instance of a
 * registered Type and, when it derives from Excude, calls Do, or invokes a delegate; unknown IDs
 * are skipped.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
namespace Common
{
    public class M
    {
        static M m;
        public Dictionary<int, Datas> M_Data = new Dictionary<int, Datas>();
        public static M Instance
        {
            get
            {
                if (m == null)
                {
                    m = new M();
                }
                return m;
            }
        }

        /// <summary>
        /// The byte deputy ID is stored as an int key, so a handler registered with deputy 5 is
        /// reached by call_M_D(main, 5, data, false).
        /// </summary>
        public void RegisterM(int mainID, byte deputyID, Type style)
        {
            if (M_Data.ContainsKey(mainID))
            {
                if (M_Data[mainID].M_Data.ContainsKey(deputyID))
                {
                    M_Data[mainID].M_Data[deputyID] = style;
                }
                else
                {
                    M_Data[mainID].M_Data.Add(deputyID, style);
                }
            }
            else
            {
                Datas ata = new Datas();
                ata.Call = null;
                ata.M_Data.Add(deputyID, style);
                M_Data.Add(mainID, ata);
            }
        }
        /// <summary>
        /// Delegates sit in their own map, so one deputy ID can hold a Type and a delegate at once;
        /// call_M_D's Event flag chooses between them.
        /// </summary>
        public void RegisterM(int mainID, int deputyID, EvenDelegate<byte[]> style)
        {
            if (M_Data.ContainsKey(mainID))
            {
                if (M_Data[mainID].M_Delegate.ContainsKey(deputyID))
                {
                    M_Data[mainID].M_Delegate[deputyID] = style;
                }
                else
                {
                    M_Data[mainID].M_Delegate.Add(deputyID, style);
                }
            }
            else
            {
                Datas ata = new Datas();
                ata.Call = null;
                ata.M_Delegate.Add(deputyID, style);
                M_Data.Add(mainID, ata);
            }
        }
        /// <summary>
        /// Replaces only the main-only Type; an existing entry keeps its deputy maps.
        /// </summary>
        public void RegisterM(int mainID, Type style)
        {

            if (M_Data.ContainsKey(mainID))
            {
                M_Data[mainID].Call = style;
            }
            else
            {
                Datas ata = new Datas();
                ata.Call = style;
                M_Data.Add(mainID, ata);
            }
        }
        /// <summary>
        /// Only delegate handlers are removed; the Datas entry stays even when it is left empty.
        /// </summary>
        public void RemoveM(int mainID, int deputyID)
        {
            if (M_Data.ContainsKey(mainID))
                if (M_Data[mainID].M_Delegate.ContainsKey(deputyID))
                {
                    M_Data[mainID].M_Delegate.Remove(deputyID);
                }
        }
        public void call_M_D(int mainID, int deputyID, object ob, Boolean Event)
        {
            if (M_Data.ContainsKey(mainID))
            {
                if (Event)
                {
                    if (M_Data[mainID].M_Delegate.ContainsKey(deputyID))
                    {
                        CALL(M_Data[mainID].M_Delegate[deputyID], ob);
                    }
                }
                else
                {
                    if (M_Data[mainID].M_Data.ContainsKey(deputyID))
                    {
                        CALL(M_Data[mainID].M_Data[deputyID], ob);
                    }
                }
            }
        }
        public void Call_M(int mainID, object ob)
        {
            if (M_Data.ContainsKey(mainID))
            {
                if (M_Data[mainID].Call != null)
                {
                    CALL(M_Data[mainID].Call, ob);
                }
            }
        }


        /// <summary>
        /// A new instance is built on every dispatch, so the Type needs a public parameterless
        /// constructor. Data must be a SendData or null, or the cast throws.
        /// </summary>
        void CALL(Type call, object Data)
        {
            object b = Activator.CreateInstance(call);
            if (b is Excude)
            {
                ((Excude)b).Do((SendData)Data);
            }
        }
        /// <summary>
        /// Data must be a byte[] or null, or the cast throws.
        /// </summary>
        void CALL(EvenDelegate<byte[]> call, object Data)
        {
            if (call != null)
            {
                call((byte[])Data);
            }
        }

    }
    public class Datas
    {
        public Dictionary<int, Type> M_Data = new Dictionary<int, Type>();
        public Dictionary<int, EvenDelegate<byte[]>> M_Delegate = new Dictionary<int, EvenDelegate<byte[]>>();
        public Type Call;
    }
    public class SendData
    {
        public object ID;
        public object data;

    }
    /// <summary>
    /// Type handlers derive from this and override Do.
    /// </summary>
    public class Excude
    {
        public virtual void Do(SendData ob)
        {

        }
    }
}
