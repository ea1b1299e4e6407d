/*
 * Keeps a per-game resource version table in memory, loaded from a binary file under the data path
 * and written back on request. The lazily created singleton reads 4-byte records (game id,
 * version) when constructed. SetGameVersion updates or adds entries and can persist them through
 * SaveResouceInfo. GetVersionById reports a version only when that game's asset bundle exists on
 * disk.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MyHttp;
using System;
using LuaFramework;
using System.IO;
public class GameResouceInfo
{
    //Dictionary<游戏Id, 版本号>
    public Dictionary<ushort, ResouceInfo> GameSouces;

    static GameResouceInfo instance;
	// Use this for initialization
    public GameResouceInfo()
    {
        GameSouces = new Dictionary<ushort, ResouceInfo>();
        
        string localGameresourcePath = Util.DataPath + "ResouceInfo.gm";
        byte[] gameresourceData = OpenFile.GetFileData(localGameresourcePath);
        if (gameresourceData != null)
        {
            // Each record is 4 bytes, a ushort id then a ushort version; leftover bytes are
            // ignored, e.g. a 10-byte file gives 2 records.
            int len = gameresourceData.Length/4;
            for (int i = 0; i < len; i++)
            {
                ResouceInfo info = new ResouceInfo();
                info.gameid = BitConverter.ToUInt16(gameresourceData, i*4);
                info.version = BitConverter.ToUInt16(gameresourceData, i*4+2);
                // The indexer lets a repeated id in the file overwrite the earlier record instead
                // of throwing.
                GameSouces[info.gameid] = info;
            }
        }
    }

    public static GameResouceInfo Instance
    {
        get
        {
            if (instance == null)
            {
                // The first access builds the instance, and that also loads the file.
                instance = new GameResouceInfo();
            }
            return instance;
        }
    }
    public static GameResouceInfo Start()
    {
        return Instance;	
    }

    //独立保存每个游戏的资源信息
    public void SaveResouceInfo()
    {
        // An empty table writes nothing, so any existing file is left as it was.
        if (GameSouces != null && GameSouces.Count > 0)
        {
            ICollection<ResouceInfo> values = GameSouces.Values;
            List<byte> bytes = new List<byte>();
            //写进去客户端版本
            foreach (ResouceInfo item in values)
            {
                byte[] ver = DataParse.StructToBytes(item);
                bytes.AddRange(ver);
            }
            byte[] data = bytes.ToArray();
            string localGameresourcePath = Util.DataPath + "ResouceInfo.gm";
            OpenFile.SaveFileData(localGameresourcePath, data);
        }
    }

    public double GetVersionById(ushort gameid)
    {
        ResouceInfo info;
        //检查资源文件是否存在，不存在则返回版本0
        string downingPath = string.Empty;
        // Ids below 10000 are checked against gamegroup.u3d; higher ids are halls, e.g. 10003 maps
        // to Hall_03/Phone/Prefab/ui.u3d.
        if (gameid < 10000)
        {
            downingPath = Util.DataPath + gameid + "/Phone/Prefab/Game/gamegroup.u3d";
        }
        else
        {
            int hall = gameid % 10000;
            downingPath = Util.DataPath + string.Format("Hall_{0}/Phone/Prefab/ui.u3d", hall.ToString("00"));
        }
        // A missing bundle or an unknown id both return 0, so a stored version counts only while
        // its bundle exists.
        if (!string.IsNullOrEmpty(downingPath) && File.Exists(downingPath) && GameSouces.TryGetValue(gameid, out info))
        {
            return info.version;
        }
        else
        {
            return 0.0;
        }
    }


    public void SetGameVersion(ushort gameid, ushort version, bool save = false)
    {
        ResouceInfo info;
        if (GameSouces.TryGetValue(gameid, out info))
        {
            info.version = version;
        }
        else
        {
            GameSouces.Add(gameid, new ResouceInfo { gameid = gameid, version = version });
        }
        // Without save, the change stays in memory only.
        if (save)
        { SaveResouceInfo(); }
    }

}
