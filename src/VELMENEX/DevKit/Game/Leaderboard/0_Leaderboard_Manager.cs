/*
 * Parses leaderboard definitions from the JSON strings in dataList during OnInit, which runs on
 * first Instance access. Malformed entries are logged and skipped, and null results are skipped.
 * The static lookups return the first entry matching by id or name, or null.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace VELMENEX.DevKit.Game.Leaderboard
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
                        // For example, {"id":"lb1","name":"Best"} gives id "lb1" and name "Best".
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
