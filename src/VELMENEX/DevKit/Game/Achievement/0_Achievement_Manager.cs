/*
 * Parses achievement definitions from the JSON strings in dataList into Data objects during
 * OnInit, which KBI runs on first Instance access. Entries that throw are logged and skipped, as
 * are null results. The static lookups return the first entry matching by id or name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace VELMENEX.DevKit.Game.Achievement
{
    public class Data
    {
        public string id;
        public string name;
    }

    public class Manager : KBI<Manager>
    {
        public string[] dataList;
        /// <summary>
        /// This returns the internal list itself, so changes made by callers affect later lookups.
        /// </summary>
        public static List<Data> GetProducts { get { return Instance.datas; } }
        /// <summary>
        /// Find returns null when no entry matches.
        /// </summary>
        public static Data GetDataById(string id) { return Instance.datas.Find(item => item.id == id); }
        public static Data GetDataByName(string name) { return Instance.datas.Find(item => item.name == name); }
        private List<Data> datas;
        public override void OnInit()
        {
            base.OnInit();
            datas = new List<Data>();
            // A null dataList leaves an empty list, so lookups return null rather than throwing.
            if (dataList != null)
            {
                for (int i = 0; i < dataList.Length; i++)
                {
                    try
                    {
                        // For example, {"id":"a1","name":"First"} gives id "a1" and name "First",
                        // while the JSON text null deserializes to null and is dropped below.
                        Data data = JsonConvert.DeserializeObject<Data>(dataList[i]);
                        if (data != null)
                        {
                            datas.Add(data);
                        }
                    }
                    catch (System.Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}
