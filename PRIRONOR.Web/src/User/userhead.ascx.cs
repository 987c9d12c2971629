namespace PRIRONOR.Web.User
{
    /// <summary>
    /// 会员中心页头(网站首页、会员中心、购物车、退出等链接)，只有标记，没有服务器端成员
    /// </summary>
    public class userhead : System.Web.UI.UserControl
    {
    }
}
