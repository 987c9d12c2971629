/*
 * Adds, updates, deletes and reads articles in channels by passing each call to a data-access
 * object from DataAccess.CreateMTArticle. Writes take every field as a separate string, including
 * counts, dates and flags, so parsing and checking are left to the data layer. Reads return a
 * model list for a channel front page, one article model, or the display name of a custom column.
 */
using System.Collections.Generic;
using PRIRONOR.DALFactory;
using PRIRONOR.IDAL;
using PRIRONOR.Model;

namespace PRIRONOR.BLL
{
    /// <summary>
    /// 资讯管理类
    /// </summary>
    public class MT_Article
    {
        /// <summary>
        /// Created per instance by the factory, so the concrete article store is chosen there and
        /// not here.
        /// </summary>
        private IMTArticle IDAL = DataAccess.CreateMTArticle();

        /// <summary>
        /// 添加频道文章
        /// </summary>
        /// <param name="_channeID">频道编号</param>
        /// <param name="_classID">所属栏目编号</param>
        /// <param name="_title">标题</param>
        /// <param name="_subTitle">副标题</param>
        /// <param name="_author">录入者</param>
        /// <param name="_copyFrom">来源</param>
        /// <param name="_linkUrl">原文链接</param>
        /// <param name="_inputer">作者</param>
        /// <param name="_cusCol1">自定义字段1[副标题]</param>
        /// <param name="_keyWord">关键词</param>
        /// <param name="_hits">点击次数</param>
        /// <param name="_articleInstr">内容简述</param>
        /// <param name="_createTime">创建时间</param>
        /// <param name="_updateTime">最后编辑</param>
        /// <param name="_onTop">是否置顶</param>
        /// <param name="_elite">是否推荐</param>
        /// <param name="_content">内容</param>
        /// <param name="_isPic">是否上传图片</param>
        /// <param name="_cusCol2">自定义字段2</param>
        /// <param name="_cusCol3">自定义字段3</param>
        /// <param name="_stateNow">发布状态</param>
        /// <param name="_picPath">缩略图片</param>
        /// <returns></returns>
        public int AddArticle(
            string _channeID,
            string _classID,
            string _title,
            string _subTitle,
            string _author,
            string _copyFrom,
            string _linkUrl,
            string _inputer,
            string _cusCol1,
            string _keyWord,
            string _hits,
            string _articleInstr,
            string _createTime,
            string _updateTime,
            string _onTop,
            string _elite,
            string _content,
            string _isPic,
            string _cusCol2,
            string _cusCol3,
            string _stateNow,
            string _picPath)
        {
            // All 22 arguments are strings, so the compiler cannot catch two swapped arguments,
            // and the order here must match IDAL.AddArticle exactly or values land in the wrong
            // fields.
            return IDAL.AddArticle(
            _channeID,
            _classID,
            _title,
            _subTitle,
            _author,
            _copyFrom,
            _linkUrl,
            _inputer,
            _cusCol1,
            _keyWord,
            _hits,
            _articleInstr,
            _createTime,
            _updateTime,
            _onTop,
            _elite,
            _content,
            _isPic,
            _cusCol2,
            _cusCol3,
            _stateNow,
            _picPath);
        }

        /// <summary>
        /// Applies the named action to one article; the data layer decides what the actions and
        /// type ids mean, and nothing is returned to show the outcome.
        /// </summary>
        public void Action_Article(string articleId, string action, string typeId)
        {
            IDAL.Action_Article(articleId, action, typeId);
        }

        public int Del_Article(string articleId)
        {
            // Returns the data layer's int result for the delete unchanged.
            return IDAL.Del_Article(articleId);
        }
        /// <summary>
        /// 执行频道首页获取文章数据方法
        /// </summary>
        /// <param name="topItem">显示条数</param>
        /// <param name="classId">频道类别编号</param>
        /// <param name="WordCount">显示字数</param>
        /// <param name="channelId">频道编号</param>
        /// <returns>返回首页文章数据</returns>
        public IList<PRIRONOR.Model.MT_Article> GetInfos(int topItem, int classId, int WordCount, int channelId)
        {
            // The arguments are plain ints in the order count, class id, word limit, channel id,
            // so swapping two of them still compiles and silently changes the result.
            return  IDAL.GetInfos(topItem, classId, WordCount, channelId);
        }

        /// <summary>
        /// 获取单文章数据
        /// </summary>
        /// <param name="_articleID">文章编号</param>
        /// <returns>返回单文章参数对象</returns>
        public PRIRONOR.Model.MT_Article GetSingleArticleInfo(string _articleID)
        {
            // The id is a string, and the model returned is the data layer's result unchanged.
            return IDAL.GetSingleArticleInfo(_articleID);
        }

        /// <summary>
        /// 编辑频道文章
        /// </summary>
        /// <param name="_articleID">文章编号</param>
        /// <param name="_channeID">频道编号</param>
        /// <param name="_classID">所属栏目编号</param>
        /// <param name="_title">标题</param>
        /// <param name="_subTitle">副标题</param>
        /// <param name="_author">录入者</param>
        /// <param name="_copyFrom">来源</param>
        /// <param name="_linkUrl">原文链接</param>
        /// <param name="_inputer">作者</param>
        /// <param name="_editor">最后编辑</param>
        /// <param name="_keyWord">关键词</param>
        /// <param name="_hits">点击次数</param>
        /// <param name="_articleInstr">内容简述</param>
        /// <param name="_createTime">创建时间</param>
        /// <param name="_updateTime">最后编辑</param>
        /// <param name="_onTop">是否置顶</param>
        /// <param name="_elite">是否推荐</param>
        /// <param name="_content">内容</param>
        /// <param name="_isPic">是否上传图片</param>
        /// <param name="_cusCol2">自定义字段2</param>
        /// <param name="_cusCol3">自定义字段3</param>
        /// <param name="_stateNow">发布状态</param>
        /// <param name="_picPath">缩略图片</param>
        /// <returns></returns>
        public int UpdateArticle(
            string _articleID,
            string _channeID,
            string _classID,
            string _title,
            string _subTitle,
            string _author,
            string _copyFrom,
            string _linkUrl,
            string _inputer,
            string _editor,
            string _keyWord,
            string _hits,
            string _articleInstr,
            string _createTime,
            string _updateTime,
            string _onTop,
            string _elite,
            string _content,
            string _isPic,
            string _cusCol2,
            string _cusCol3,
            string _stateNow,
            string _picPath)
        {
            // This has the same shape as AddArticle, except that the article id comes first and
            // _editor takes the place AddArticle gives _cusCol1. All 23 arguments are strings, so
            // this order must match IDAL.UpdateArticle exactly or values reach the wrong columns
            // without any compile error.
            return IDAL.UpdateArticle(
            _articleID,
            _channeID,
            _classID,
            _title,
            _subTitle,
            _author,
            _copyFrom,
            _linkUrl,
            _inputer,
            _editor,
            _keyWord,
            _hits,
            _articleInstr,
            _createTime,
            _updateTime,
            _onTop,
            _elite,
            _content,
            _isPic,
            _cusCol2,
            _cusCol3,
            _stateNow,
            _picPath);
        }
        /// <summary>
        /// 获取自定义字段的中文名称
        /// </summary>
        /// <param name="_channelID"></param>
        /// <param name="colName"></param>
        /// <returns></returns>
        public string GetCusColName(string _channelID, string colName)
        {
            // Both a channel id and a column name are needed, so each channel can give its custom
            // columns different display names.
            return IDAL.GetCusColName(_channelID, colName);
        }
    }
}
