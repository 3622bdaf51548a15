using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ALVOVIA.Model;
using ALVOVIA.WebApi;

namespace ALVOVIA.BLL
{
    public partial class NewsCat
    {
        public const int PageSize = 10;

        /// <summary>
        /// Loads page one again (reload) or the next page of the category's articles; answers the server's reason
        /// when it fails, else null. Reloading also fetches the category's ads.
        /// </summary>
        public async Task<string> Load(bool reload)
        {
            int page = this.req.page_index;
            this.req.cat_id = this.cat_id;
            this.req.page_size = PageSize;
            this.req.page_index = reload ? 1 : page + 1;
            var resp = await this.req.Request<List<article_list_resp>>();
            if (resp.result != 1)
            {
                this.req.page_index = page;
                return resp.Desc;
            }
            var list = resp.data ?? new List<article_list_resp>();
            if (reload || this.NewsData == null)
            {
                this.NewsData = list;
                this.LastReloadTime = DateTime.Now;
                var ads = await new adv_list_req { adtype = ad_type.channel_head, cat_id = this.cat_id }.Request<List<adv_list_resp>>();
                this.AdData = ads.result == 1 && ads.data != null ? ads.data : new List<adv_list_resp>();
            }
            else
            {
                this.NewsData.AddRange(list);
            }
            this.IsLoadAllData = list.Count < PageSize;
            this.NewsLoadStatus = NewsLoadEnum.OnLineData;
            return null;
        }
    }
}
