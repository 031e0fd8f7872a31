/*
 * Loads purchasable product definitions from the JSON strings in dataList during OnInit, which
 * runs on first Instance access. Entries that fail to parse are logged and skipped. The static
 * lookups search the parsed list by id or name and return the first match or null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using VELMENEX.DevKit.DataBase.Product;
using UnityEngine;

namespace VELMENEX.DevKit.Game.IAP
{
    /// <summary>
    /// Adds an id to the base product fields, so JSON can set id, name, restore, subs and price.
    /// </summary>
    public class Data : VELMENEX.DevKit.DataBase.Product.Data
    {
        public string id;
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
                        // For example, {"id":"p1","name":"Gold","price":0.99} leaves restore and
                        // subs false. The JSON text null gives null, which is skipped.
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
