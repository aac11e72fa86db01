/*
 * Resolves category ids to names: an id already in the in-memory dictionary is answered from it,
 * and any other id is fetched once through the DbAdaptor and stored. The whole dictionary is
 * dropped once a full day has passed since it was started. The comma-separated variant resolves
 * each id in turn through the same lookup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BeldaTia.Common.Data;

namespace BeldaTia.Dal
{
    internal class CategoryIdMapper
    {
        Dictionary<long, string> categoriesDictionary;
        private DbAdaptor adaptor;
        private DataLayerAccessControler dalAccessControler;
        DateTime updateDateTime;

        public CategoryIdMapper(DbAdaptor adaptor)
        {
            this.adaptor = adaptor;
            categoriesDictionary = new Dictionary<long, string>();
            dalAccessControler = new DataLayerAccessControler();
            updateDateTime = DateTime.Now;
        }

        /// <summary>
        /// Replaces the dictionary rather than clearing it and restarts the age clock, so the next
        /// lookups go back to the adaptor.
        /// </summary>
        private void TriggerUpdate()
        {
            categoriesDictionary = new Dictionary<long, string>();
            updateDateTime = DateTime.Now;
        }

        public string GetCategoryForId(Int64 id)
        {
            // Days counts whole 24-hour spans: with the dictionary started at 10:00, a call at
            // 09:59 the next day keeps the entries and a call at 10:00 drops them.
            if ((DateTime.Now - updateDateTime).Days > 0)
            {
                TriggerUpdate();
            }
            string category = string.Empty;
            if (categoriesDictionary.ContainsKey(id))
            {
                category = categoriesDictionary[id];
            }
            else
            {
                EntityInfo info = adaptor.GetEntityData(EntityType.Category, id, dalAccessControler.IsDbReady(adaptor));
                
                categoriesDictionary[id] = info.Name;
                category = info.Name;
            }
            return category;
        }

        public string GetCategoryListFromIdsString(string idsStringList)
        {
            String categories = "";
            String[] list = new String[(from char c in idsStringList
                                        where c == ','
                                        select c).Count() + 1];
            // Input "3,7" yields the name for 3, a comma, then the name for 7; an empty string
            // splits to one empty item, which Convert.ToInt64 rejects with a FormatException.
            list = idsStringList.Split(',');
            Int64 id = Convert.ToInt64(list[0]);
            categories = GetCategoryForId(id);
            for (int i = 1; i < list.Length; i++)
            {
                id = Convert.ToInt64(list[i]);
                string category = GetCategoryForId(id);
                categories = categories + "," + category;
            }

            return categories;
        }
    }
}
