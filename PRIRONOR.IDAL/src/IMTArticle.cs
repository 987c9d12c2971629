using System.Collections.Generic;
using PRIRONOR.Model;

namespace PRIRONOR.IDAL
{
    /// <summary>
    /// 文章处理接口
    /// </summary>
    public abstract class IMTArticle
    {
        /// <summary>
        /// 添加文章
        /// </summary>
        /// <param name="_channelID">类别ID</param>
        /// <param name="_classID">文章栏目名称</param>
        /// <param name="_title">文章标题</param>
        /// <param name="_subTitle">Html标题</param>
        /// <param name="_author">文章作者</param>
        /// <param name="_copyFrom">文章来源</param>
        /// <param name="_linkUrl">原文地址</param>
        /// <param name="_inputer">录入者</param>
        /// <param name="_cusCol1">自定义字段1</param>
        /// <param name="_keyWord">关键词</param>
        /// <param name="_hits">点击数</param>
        /// <param name="_articleInstr">文章摘要</param>
        /// <param name="_createTime">发表时间</param>
        /// <param name="_updateTime">更新时间</param>
        /// <param name="_onTop">是否固顶</param>
        /// <param name="_elite">是否精华</param>
        /// <param name="_content">文章内容</param>
        /// <param name="_isPic">是否图文类型0否1是</param>
        /// <param name="_cusCol2">自定义字段2</param>
        /// <param name="_cusCol3">自定义字段3</param>
        /// <param name="_stateNow">隐藏变量【发布状态】</param>
        /// <param name="_picPath">产品图片</param>
        public abstract int AddArticle(string _channelID, string _classID, string _title, string _subTitle, string _author, string _copyFrom, string _linkUrl, string _inputer, string _cusCol1, string _keyWord, string _hits, string _articleInstr, string _createTime, string _updateTime, string _onTop, string _elite, string _content, string _isPic, string _cusCol2, string _cusCol3, string _stateNow, string _picPath);

        /// <summary>
        /// 对文章的操作
        /// </summary>
        /// <param name="_articleId">文章ID</param>
        /// <param name="_action">操作名</param>
        /// <param name="_typeId">操作ID</param>
        public abstract void Action_Article(string _articleId, string _action, string _typeId);

        /// <summary>
        /// 删除文章
        /// </summary>
        /// <param name="articleId">文章ID</param>
        public abstract int Del_Article(string articleId);

        /// <summary>
        /// 按顶数、栏目ID、设定的长度查找
        /// </summary>
        /// <param name="topItem">顶数</param>
        /// <param name="classId">栏目ID</param>
        /// <param name="WordCount">设定的长度</param>
        /// <param name="channelId">类别Id</param>
        /// <returns>查询结果集</returns>
        public abstract IList<MT_Article> GetInfos(int topItem, int classId, int WordCount, int channelId);

        /// <summary>
        /// 得到某一篇文章的详细信息
        /// </summary>
        /// <param name="_articleID">文章ID</param>
        /// <returns>查询结果集</returns>
        public abstract MT_Article GetSingleArticleInfo(string _articleID);

        /// <summary>
        /// 更新文章
        /// </summary>
        /// <param name="_articleID">文章ID</param>
        /// <param name="_channelID">类别ID</param>
        /// <param name="_classID">文章栏目名称</param>
        /// <param name="_title">文章标题</param>
        /// <param name="_subTitle">Html标题</param>
        /// <param name="_author">文章作者</param>
        /// <param name="_copyFrom">文章来源</param>
        /// <param name="_linkUrl">原文地址</param>
        /// <param name="_inputer">录入者</param>
        /// <param name="_cusCol1">自定义字段1</param>
        /// <param name="_keyWord">关键词</param>
        /// <param name="_hits">点击数</param>
        /// <param name="_articleInstr">文章摘要</param>
        /// <param name="_createTime">发表时间</param>
        /// <param name="_updateTime">更新时间</param>
        /// <param name="_onTop">是否固顶</param>
        /// <param name="_elite">是否精华</param>
        /// <param name="_content">文章内容</param>
        /// <param name="_isPic">是否图文类型0否1是</param>
        /// <param name="_cusCol2">自定义字段2</param>
        /// <param name="_cusCol3">自定义字段3</param>
        /// <param name="_stateNow">隐藏变量【发布状态】</param>
        /// <param name="_picPath">产品图片</param>
        public abstract int UpdateArticle(string _articleID, string _channelID, string _classID, string _title, string _subTitle, string _author, string _copyFrom, string _linkUrl, string _inputer, string _cusCol1, string _keyWord, string _hits, string _articleInstr, string _createTime, string _updateTime, string _onTop, string _elite, string _content, string _isPic, string _cusCol2, string _cusCol3, string _stateNow, string _picPath);

        /// <summary>
        /// 得到自定义列名字
        /// </summary>
        /// <param name="_channelID">频道ID</param>
        /// <param name="colName">自定义列序号</param>
        /// <returns>自定义列名</returns>
        public abstract string GetCusColName(string _channelID, string colName);
    }
}
