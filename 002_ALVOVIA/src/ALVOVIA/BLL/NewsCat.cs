/*
 * Wraps one article category as mutable per-category news state. Id and title are read through the
 * wrapped category response on each access. The page index comes from a request object that the
 * constructor creates. Load flags, reload time and the news and ad lists are plain state that
 * callers set.
 */
using System;
using System.Collections.Generic;
using ALVOVIA.Model;

namespace ALVOVIA.BLL
{
    public partial class NewsCat
    {
        private all_article_cat_resp catInfo;
        private article_list_req req;
        private bool isLoadAllData;
        private NewsLoadEnum newsLoadStatus;

        /// <summary>
        /// The response is stored by reference, so a null cat is only noticed when cat_id or
        /// cat_title is read.
        /// </summary>
        public NewsCat(all_article_cat_resp cat)
        {
            this.catInfo = cat;
            this.req = new article_list_req();
        }

        public string cat_id
        {
            get { return this.catInfo.cat_id; }
        }

        public string cat_title
        {
            get { return this.catInfo.cat_title; }
        }

        public int PageIndex
        {
            get { return this.req.page_index; }
        }

        public DateTime LastReloadTime { get; set; }

        public bool IsLoadAllData
        {
            get { return this.isLoadAllData; }
            set { this.isLoadAllData = value; }
        }

        public NewsLoadEnum NewsLoadStatus
        {
            get { return this.newsLoadStatus; }
            set { this.newsLoadStatus = value; }
        }

        public List<article_list_resp> NewsData { get; set; }

        public List<adv_list_resp> AdData { get; set; }
    }
}
