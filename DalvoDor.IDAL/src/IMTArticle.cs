/*
 * Abstract data-access contract for MT_Article records: adding, updating, deleting, paged listing,
 * single lookup, batch actions and custom column names. Subclasses supply the storage.
 */
using System;
using DalvoDor.Model;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Collections;


namespace DalvoDor.IDAL
{
    public abstract class IMTArticle
    {
         /// <summary>
         /// Every field, including the date and the ten ext slots, is passed as a string, so any
         /// parsing or validation falls to the implementation.
         /// </summary>
         public abstract int AddArticle(string clid, string sortId, string title, string seotitle, string writer, 
        string source, string content, string indexpic, string datetime, 
        string tag, string contentnohtml, string ext1,string ext2, string ext3,string ext4, 
        string ext5,string ext6, string ext7, string ext8,string ext9, string ext10, 
        string writerstyle);


        public abstract void Action_Article(string reArray, string Action, string sortId);


        /// <summary>
        /// Ids come in one string rather than a collection, so the implementation alone decides how
        /// to split them.
        /// </summary>
        public abstract int Del_Article(string idarray);


        /// <summary>
        /// Unlike the members that take string ids, the row bounds and the clid and tag filters are
        /// ints.
        /// </summary>
        public abstract IList<MT_Article> GetInfos(int fromRownum, int topRownum, int clid, int tag);


        public abstract MT_Article GetSingleArticleInfo(string artId);
     

        public abstract int UpdateArticle(string id, string clid, string sortId, string title, string seotitle,
        string writer, string source, string content, string indexpic, string datetime, string tag,
        string contentnohtml, string ext1, string ext2, string ext3, string ext4, string ext5, string ext6,
        string ext7, string ext8, string ext9, string ext10, string writerstyle);

        public abstract String GetCusColName(string clid, string itemName);
    }
}
