using System;

namespace PRIRONOR.TemplateAction
{

    public class SystemLabel
    {
        /// <summary>
        /// Returns the input with every known token replaced, and null or empty input comes back
        /// unchanged. String.Replace is ordinal and case-sensitive, so "[$webname$]" would stay as
        /// it is. Every occurrence of a token is replaced, not just the first.
        /// </summary>
        public static string GetSysInfoStr(string _source)
        {
            if (!String.IsNullOrEmpty(_source))
            {
                //网站名称
                try
                {
                    // If Application["webName"] is null, ToString throws, the empty catch swallows
                    // it and "[$WebName$]" remains in the output; every block below behaves the
                    // same way.
                    _source = _source.Replace("[$WebName$]", System.Web.HttpContext.Current.Application["webName"].ToString());
                }
                catch
                { }
                //网站网址
                try
                {
                    _source = _source.Replace("[$WebUrl$]", System.Web.HttpContext.Current.Application["webUrl"].ToString());
                }
                catch
                { }
                //网站装目录
                try
                {
                    _source = _source.Replace("[$WebDir$]", System.Web.HttpContext.Current.Application["webInstallDir"].ToString());
                }
                catch
                { }
                //网站管理员名称
                try
                {
                    _source = _source.Replace("[$WebAdminName$]", System.Web.HttpContext.Current.Application["webAdminName"].ToString());
                }
                catch
                { }
                //网站管理员邮箱
                try
                {
                    _source = _source.Replace("[$WebAdminEmail$]", System.Web.HttpContext.Current.Application["webAdminEmail"].ToString());
                }
                catch
                { }
                //公司名称
                try
                {
                    _source = _source.Replace("[$WebComName$]", System.Web.HttpContext.Current.Application["companyName"].ToString());
                }
                catch
                { }
                //公司电话
                try
                {
                    _source = _source.Replace("[$WebComTel$]", System.Web.HttpContext.Current.Application["companyTel"].ToString());
                }
                catch
                { }
                //公司地址
                try
                {
                    _source = _source.Replace("[$WebComAddr$]", System.Web.HttpContext.Current.Application["companyAddr"].ToString());
                }
                catch
                { }
                //公司传真
                try
                {
                    _source = _source.Replace("[$WebComFax$]", System.Web.HttpContext.Current.Application["companyFax"].ToString());
                }
                catch
                { }
                //公司邮编
                try
                {
                    _source = _source.Replace("[$WebComPost$]", System.Web.HttpContext.Current.Application["companyPost"].ToString());
                }
                catch
                { }

                //公司银行账户
                try
                {
                    _source = _source.Replace("[$WebComBankNo$]", System.Web.HttpContext.Current.Application["companyBankNo"].ToString());
                }
                catch
                { }

                //公司开户银行
                try
                {
                    _source = _source.Replace("[$WebComBankName$]", System.Web.HttpContext.Current.Application["companyBankName"].ToString());
                }
                catch
                { }
                //网站版权信息
                try
                {
                    _source = _source.Replace("[$WebCopyRight$]", System.Web.HttpContext.Current.Application["webCopyRight"].ToString());
                }
                catch
                { }
                //网站是否开启(停止访问)
                try
                {
                    _source = _source.Replace("[$WebOpen$]", System.Web.HttpContext.Current.Application["webOpen"].ToString());
                }
                catch
                { }
                //网站关闭描述
                try
                {
                    _source = _source.Replace("[$WebCloseDes$]", System.Web.HttpContext.Current.Application["webCloseDes"].ToString());
                }
                catch
                { }
                //网站关闭和开启信息处理
                try
                {
                    // The handler path is appended straight to webInstallDir, so the directory
                    // value needs its trailing slash. With "/" the token becomes a script tag with
                    // src "/webOpenClose.ashx", while "site" would give "sitewebOpenClose.ashx".
                    _source = _source.Replace("[$WebCloseAndOpenMsg$]", "<script src=\"" + System.Web.HttpContext.Current.Application["webInstallDir"].ToString() + "webOpenClose.ashx\" type=\"text/javascript\"></script>");
                }
                catch
                { }
                //计数器ashx处理
                try
                {
                    // Same pattern for the counter handler: a webInstallDir of "/shop/" yields src
                    // "/shop/Counters/Counter.ashx".
                    _source = _source.Replace("[$WebCounter$]", "<script src=\"" + System.Web.HttpContext.Current.Application["webInstallDir"].ToString() + "Counters/Counter.ashx\" type=\"text/javascript\"></script>");
                }
                catch
                { }
                //QQ组件
                try
                {
                    _source = _source.Replace("[$QQ$]", System.Web.HttpContext.Current.Application["QQ"].ToString());
                }
                catch
                { }
            }
            return _source;
        }

        #region 网站信息
        /// <summary>网站名称(GetSysInfo 之后有效)</summary>
        public static string WebName = "";
        /// <summary>网站网址</summary>
        public static string WebUrl = "";
        /// <summary>公司电话</summary>
        public static string WebComTel = "";
        /// <summary>积分比例：每消费多少元得 1 积分</summary>
        public static int webmoneyper = 10;
        /// <summary>正在生成的动态页 ID</summary>
        public static int pid = 0;

        /// <summary>
        /// 从 Application(由 Global 的 Application_Start 载入网站配置)读取网站信息到上面的静态字段
        /// </summary>
        public static void GetSysInfo()
        {
            System.Web.HttpApplicationState app = System.Web.HttpContext.Current.Application;
            WebName = Convert.ToString(app["webName"]);
            WebUrl = Convert.ToString(app["webUrl"]);
            WebComTel = Convert.ToString(app["companyTel"]);
            int moneyper;
            if (int.TryParse(Convert.ToString(app["moneyper"]), out moneyper))
            {
                webmoneyper = moneyper;
            }
        }

        /// <summary>
        /// 消费金额按积分比例换算成积分(不足 1 分舍去)，比例不大于 0 时为 0
        /// </summary>
        public static int Getmoneytype(double _money, int _moneyper)
        {
            if (_moneyper <= 0)
            {
                return 0;
            }
            return (int)Math.Floor(_money / _moneyper);
        }

        #endregion
    }
}
