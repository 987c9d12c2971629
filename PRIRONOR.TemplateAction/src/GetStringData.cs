using System;
using System.Data;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using PRIRONOR.DBUtility;

namespace PRIRONOR.TemplateAction
{
    /// <summary>
    /// 处理标签
    /// </summary>
    public class GetStringData
    {
        private static string rxItemPat = "(?<ItemName>" +//表[column|显示长度]
                                     "\\[" +
                                        "(?<HName>\\w+)" +                //显示字段
                                        "(\\(" +
                                            "(?<PValue>\\b\\d+\\b)?" +   //显示长度
                                        "\\))?" +
                                     "\\])?";

        private Regex rx = new Regex
                       (
                           "(?<AllLabel>" +
                            "\\<!-->" +
                            "(?<label>.*?)" +
                            "\\</!-->" +
                           ")",
                           RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline
                       );

        private Regex cusrx = new Regex
                       (
                           "(?<CustomName>" +
                               "\\{@MT_\\w+\\}" +
                           ")",
                           RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline
                       );

        private string pageItem = "(?<AllPagerStr>" +
                                    "\\<page\\>" +
                                        "[\\s\\S]*?" +
                                        "(?<Pager>\\<pager(2)?\\(" +
                                            "(?<PageSize>\\b\\d+\\b)" +
                                        "(\\," +
                                                "(?<PagerStyle>\\b\\d+\\b)\\)?" +
                                            ")?" +
                                        "\\>)" +
                                        "[\\s\\S]*?" +
                                    "\\</page\\>" +
                                    ")";
        private string rxItem = "\\[\\*" +
                            "(?<TableName>.*)" +
                        "\\*\\]";
        private string VItem = "\\{" +
                    "(?<Total>\\b\\d+\\b)?" +
                    "(\\(" +
                    "(?<VValue>\\b\\d+\\b)" +
                    "\\))?" +
                    "[\\s\\S]*?" +
                    "(where\\(" +
                        "(?<Wheres>.*)" +
                    "\\))?" +
                    "[\\s\\S]?" +
                        "(order\\<" +
                        "(?<OrderName>.*)" +
                        "\\>)?" +
                "\\}";

        private Regex queryStringParamItem = new Regex
                       (
                           "@(?<QSPItem>[_a-zA-Z]+)@",
                           RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline
                       );

        private Regex rxItemColumn = new Regex
                       (
                           rxItemPat,
                           RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline
                       );

        private Regex childItem = new Regex("(?<ChildLabel>\\<child\\>(?<ChildItem>[\\s\\S]*?.*?[\\s\\S]*?)\\</child\\>)");

        private Regex ifItem = new Regex("(?<IfLabel>\\<if\\((?<IfVal>.*?)\\)\\>(?<IfItem>[\\s\\S]*?.*?[\\s\\S]*?)(\\<else\\>(?<ElseItem>[\\s\\S]*?.*?[\\s\\S]*?))?\\</if\\>)");
        //不用写入数据库
        private Regex cusvar = new Regex
                       (
                           @"(?<CustomVar>\<var\>set(?<CusVarName>\#\w+\#)(?<CusVarVal>[\s\S]*?.*?[\s\S]*?)\</var\>)",
                           RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline
                       );

        private bool GetIfBool(string _val)
        {

            //获取判断符
            string tmpIfSplit = "";
            if (_val.Contains(">=")) tmpIfSplit = ">=";
            else if (_val.Contains("<=")) tmpIfSplit = "<=";
            else if (_val.Contains("==")) tmpIfSplit = "==";
            else if (_val.Contains("!=")) tmpIfSplit = "!=";
            else if (_val.Contains(">")) tmpIfSplit = ">";
            else if (_val.Contains("<")) tmpIfSplit = "<";

            if (tmpIfSplit == "") return true;

            //获取判断符左侧的值
            int k = _val.IndexOf(tmpIfSplit);
            string leftValue = _val.Substring(0, k);

            //获取判断符右侧的值
            string rightValue = _val.Replace(leftValue + tmpIfSplit, "");

            float leftNumber = 0;
            float rightNumber = 0;

            bool isFloat = false;

            //判断两个值均为数值,则把类型值变为数值型
            try
            {
                leftNumber = Convert.ToSingle(leftValue);
                rightNumber = Convert.ToSingle(rightValue);
                isFloat = true;
            }
            catch { isFloat = false; }

            //开始判断
            bool flg = false;
            switch (tmpIfSplit)
            {
                case ">=":
                    if (isFloat)
                    {
                        flg = (leftNumber >= rightNumber);

                    }
                    break;
                case "<=":
                    if (isFloat)
                    {
                        flg = (leftNumber <= rightNumber);
                    }
                    break;
                case "==":
                    if (isFloat)
                    {
                        flg = (leftNumber == rightNumber);
                    }
                    else
                    {
                        flg = (leftValue == rightValue);
                    }
                    break;
                case "!=":
                    if (isFloat)
                    {
                        flg = (leftNumber != rightNumber);
                    }
                    else
                    {
                        flg = (leftValue != rightValue);
                    }
                    break;
                case ">":
                    if (isFloat)
                    {
                        flg = (leftNumber > rightNumber);
                    }
                    break;
                case "<":
                    if (isFloat)
                    {
                        flg = (leftNumber < rightNumber);
                    }
                    break;
                default:
                    flg = true;
                    break;
            }
            return flg;
        }
        public string GetResultStr(string _input)
        {

            if (!string.IsNullOrEmpty(_input))
            {
                string resultStr = _input;
                MatchCollection mrxCusItem = cusrx.Matches(resultStr);

                foreach (Match m in mrxCusItem)
                {
                    if (!string.IsNullOrEmpty(m.Value))
                    {
                        try
                        {

                            resultStr = resultStr.Replace(m.Value, CustomData.GetCusLabelVal(m.Value));
                        }
                        catch { }
                    }
                }
                resultStr = SystemLabel.GetSysInfoStr(resultStr);
                #region 处理IF标签
                MatchCollection mifItem = ifItem.Matches(resultStr);
                foreach (Match mif in mifItem)
                {
                    string str;
                    str = mif.Groups["IfLabel"].Value;//得到标签内容

                    if (!string.IsNullOrEmpty(str))
                    {
                        if (str.Contains("<!-->") && str.Contains("</!-->"))
                        {
                            MatchCollection mtop = rx.Matches(str);
                            string strtop;
                            foreach (Match mTop in mtop)
                            {
                                strtop = mTop.Groups["AllLabel"].Value;
                                try
                                {
                                    strtop = strtop.Replace("<!-->", "<!--IfTop>");
                                }
                                catch { }
                                try
                                {
                                    strtop = strtop.Replace("</!-->", "<IfTop-->");
                                }
                                catch { }
                                try
                                {
                                    strtop = strtop.Replace("{", "#IfLBB");
                                }
                                catch { }
                                try
                                {
                                    strtop = strtop.Replace("}", "#IfBBL");
                                }
                                catch { }
                                try
                                {
                                    strtop = strtop.Replace("[*", "TYPEIf*");
                                }
                                catch { }
                                try
                                {
                                    strtop = strtop.Replace("[", "DATAIfITEM");
                                }
                                catch { }
                                try
                                {
                                    strtop = strtop.Replace("DATAIfITEM(fkey)", "[");
                                }
                                catch { }
                                try
                                {
                                    str = str.Replace(mTop.Groups["AllLabel"].Value, strtop);
                                }
                                catch { }
                            }
                        }
                    }
                    resultStr = resultStr.Replace(mif.Groups["IfLabel"].Value, str);
                }
                #endregion

                #region 子表处理

                MatchCollection mChildItem = childItem.Matches(resultStr);
                foreach (Match mc in mChildItem)
                {
                    string str, cstr;
                    str = mc.Groups["ChildLabel"].Value;//得到标签内容
                    cstr = mc.Groups["ChildItem"].Value;
                    try
                    {
                        cstr = cstr.Replace("<!-->", "<!--Top>");
                    }
                    catch { }
                    try
                    {
                        cstr = cstr.Replace("</!-->", "<Top-->");
                    }
                    catch { }
                    try
                    {
                        cstr = cstr.Replace("{", "#LBB");
                    }
                    catch { }
                    try
                    {
                        cstr = cstr.Replace("}", "#BBL");
                    }
                    catch { }
                    try
                    {
                        cstr = cstr.Replace("[*", "TYPE*");
                    }
                    catch { }
                    try
                    {
                        cstr = cstr.Replace("[", "DATAITEM");
                    }
                    catch { }
                    try
                    {
                        cstr = cstr.Replace("DATAITEM(fkey)", "[");
                    }
                    catch { }
                    try
                    {
                        str = str.Replace(mc.Groups["ChildItem"].Value, cstr);
                    }
                    catch { }
                    try
                    {
                        resultStr = resultStr.Replace(mc.Groups["ChildLabel"].Value, str);
                    }
                    catch { }

                }
                #endregion
                int pErr = 1;
                MatchCollection mtop2 = rx.Matches(resultStr);
                foreach (Match m in mtop2)
                {
                    string tableName;
                    string topNum;
                    string wheres;
                    tableName = Regex.Match(m.Groups["label"].Value, rxItem).Groups["TableName"].ToString();
                    topNum = Regex.Match(m.Groups["label"].Value, VItem).Groups["Total"].ToString();
                    string splitNum = Regex.Match(m.Groups["label"].Value, VItem).Groups["VValue"].ToString();
                    wheres = Regex.Match(m.Groups["label"].Value, VItem).Groups["Wheres"].ToString();

                    string tblName = tblNameList.GetTBLName(tableName);
                    wheres = tblNameList.GetWhere(wheres, tblName);

                    #region 处理查询字符串
                    MatchCollection mqspItem = queryStringParamItem.Matches(wheres);
                    string qspWhereStr = "";
                    StringBuilder sbinit = new StringBuilder();

                    foreach (Match m2 in mqspItem)
                    {
                        string qspItemStr = m2.Groups["QSPItem"].Value;
                        if (!string.IsNullOrEmpty(qspItemStr))
                        {
                            sbinit.Append("," + qspItemStr);
                        }
                    }
                    qspWhereStr = sbinit.ToString();
                    if (!string.IsNullOrEmpty(qspWhereStr))
                    {
                        qspWhereStr = qspWhereStr.Substring(1);
                    }
                    wheres = tblNameList.GetQueryStringParams(wheres, qspWhereStr);
                    string page = tblNameList.GetQueryStringParams("@page@", "page");
                    if (page.Equals("@page@")) page = "1";
                    #endregion
                    string orderName = Regex.Match(m.Groups["label"].Value, VItem).Groups["OrderName"].ToString();

                    string pageStr = Regex.Match(m.Groups["label"].Value, pageItem).Groups["AllPagerStr"].ToString();
                    string pager = Regex.Match(m.Groups["label"].Value, pageItem).Groups["Pager"].ToString();
                    string pageSize = Regex.Match(m.Groups["label"].Value, pageItem).Groups["PageSize"].ToString();

                    //如果内容页没有设置该值,则默认为0,即选用数字分页格式
                    string pagerStyle = Regex.Match(m.Groups["label"].Value, pageItem).Groups["PagerStyle"].ToString();
                    if (pagerStyle != "1") pagerStyle = "0";

                    string pageLink = "";

                    orderName = tblNameList.GetWhere(orderName, tblName);
                    string strItem = m.Groups["label"].Value;
                    string aLabel = m.Groups["AllLabel"].Value;
                    strItem = Regex.Replace(strItem, rxItem, "");
                    strItem = Regex.Replace(strItem, VItem, "");

                    if (string.IsNullOrEmpty(pageStr))
                    {
                        if (string.IsNullOrEmpty(topNum))
                        {
                            topNum = "5";
                        }
                    }
                    if (string.IsNullOrEmpty(splitNum)) splitNum = "0";

                    string ColList = "";
                    StringBuilder sbi = new StringBuilder();
                    string itemName = "";
                    StringBuilder sbii = new StringBuilder();

                    string tmpCol = "";//临时的列表
                    string tmpRtnStr = "";//最终返回的内容
                    MatchCollection mrxItem = rxItemColumn.Matches(m.Groups["label"].Value);
                    foreach (Match m2 in mrxItem)
                    {
                        string isNull = m2.Groups["ItemName"].Value;
                        if (!string.IsNullOrEmpty(isNull))
                        {
                            sbi.Append("," + m2.Groups["HName"].Value);
                            sbii.Append("," + isNull);
                        }
                    }
                    ColList = sbi.ToString();
                    itemName = sbii.ToString();
                    if (ColList.Length >= 2)
                    {
                        if (!string.IsNullOrEmpty(ColList.Substring(1)))
                        {
                            tmpCol = ColList.Substring(1);
                            if (!string.IsNullOrEmpty(tmpCol))
                            {
                                if (!string.IsNullOrEmpty(tblName))
                                {
                                    string tblKeyName = tblNameList.GetKeyName(tblName);
                                    string colName = tblNameList.GetColName(tmpCol, tblName);
                                    if (!string.IsNullOrEmpty(colName) && !string.IsNullOrEmpty(tblKeyName))
                                    {
                                        StringBuilder rsb = new StringBuilder();
                                        try
                                        {
                                            int itemCount = 1;

                                            DataSelect ds = new DataSelect();
                                            DataRowCollection dr = null;
                                            if (string.IsNullOrEmpty(pageSize))
                                                dr = ds.GetData(tblName, colName, topNum, wheres, orderName).Tables[0].Rows;
                                            else
                                            {
                                                if (pager.Contains("pager2"))
                                                {
                                                    if (orderName.Contains("desc")) orderName = "1"; else orderName = "0";
                                                    dr = ds.PageSelect(tblName, colName, tblKeyName, int.Parse(pageSize), int.Parse(page), int.Parse(orderName), wheres).Tables[0].Rows;
                                                }
                                                else
                                                {
                                                    dr = ds.GetData(tblName, int.Parse(page), int.Parse(pageSize), colName, tblKeyName, wheres, orderName).Tables[0].Rows;
                                                }

                                                string UrlPath = tblNameList.GetUrl();
                                                if (pagerStyle == "0")
                                                    pageLink = ds.PageText(UrlPath);
                                                else
                                                    pageLink = ds.PageTextNumber(UrlPath);
                                            }

                                            if (dr.Count > 0)
                                            {
                                                foreach (DataRow dR in dr)
                                                {
                                                    string tstr = "";

                                                    if (dr.Count == 1 || (itemCount == dr.Count))
                                                    {
                                                        tstr = strItem;
                                                    }
                                                    else
                                                    {
                                                        tstr = strItem;
                                                        try
                                                        {
                                                            tstr = tstr.Replace(pageStr, "");
                                                        }
                                                        catch { }
                                                    }
                                                    foreach (string temp in itemName.Substring(1).Split(','))
                                                    {
                                                        tstr = tstr.Replace(temp, GetItemValue(temp, dR, tmpCol, tblName));
                                                    }


                                                    rsb.Append(tstr);
                                                    if (splitNum != "0")
                                                    {
                                                        if (itemCount % int.Parse(splitNum) == 0)
                                                        {

                                                            rsb.Append("<br>");
                                                        }
                                                    }
                                                    itemCount++;
                                                }
                                            }
                                        }
                                        catch
                                        {
                                            string str = "";
                                            rsb.Append(str);
                                            pErr++;
                                        }
                                        tmpRtnStr = rsb.ToString();
                                        string tmpPageStr = pageStr;
                                        try
                                        {
                                            tmpPageStr = tmpPageStr.Replace(pager, pageLink);
                                        }
                                        catch { }
                                        tmpPageStr = tmpPageStr.Replace("<page>", "");
                                        tmpPageStr = tmpPageStr.Replace("</page>", "");
                                        try
                                        {
                                            tmpRtnStr = tmpRtnStr.Replace(pageStr, tmpPageStr);
                                        }
                                        catch { }
                                        //处理子表

                                        if (tmpRtnStr.Contains("<child>") && tmpRtnStr.Contains("</child>"))
                                        {
                                            MatchCollection mChild = childItem.Matches(tmpRtnStr);
                                            foreach (Match mc in mChild)
                                            {
                                                //转换回标识
                                                string cstr = mc.Groups["ChildItem"].Value;
                                                if (!string.IsNullOrEmpty(cstr))
                                                {
                                                    if (cstr.Contains("<!--Top>") && cstr.Contains("<Top-->"))
                                                    {
                                                        try
                                                        {
                                                            cstr = cstr.Replace("<!--Top>", "<!-->");
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            cstr = cstr.Replace("<Top-->", "</!-->");
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            cstr = cstr.Replace("#LBB", "{");
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            cstr = cstr.Replace("#BBL", "}");
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            cstr = cstr.Replace("TYPE*", "[*");
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            cstr = cstr.Replace("DATAITEM", "[");
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            tmpRtnStr = tmpRtnStr.Replace(mc.Groups["ChildLabel"].Value, GetResultStr(cstr));
                                                        }
                                                        catch { }
                                                    }
                                                    else
                                                    {
                                                        tmpRtnStr = tmpRtnStr.Replace(mc.Groups["ChildLabel"].Value, cstr);
                                                    }
                                                }
                                                else
                                                {
                                                    tmpRtnStr = tmpRtnStr.Replace(mc.Groups["ChildLabel"].Value, "");
                                                }

                                            }
                                        }

                                        #region 处理if标签
                                        if (tmpRtnStr.Contains("<if(") && tmpRtnStr.Contains("</if>"))
                                        {
                                            MatchCollection mifItem2 = ifItem.Matches(tmpRtnStr);
                                            foreach (Match mif in mifItem2)
                                            {
                                                string ifValStr = mif.Groups["IfVal"].Value;
                                                string ifItemStr = "";

                                                //判断并处理
                                                if (GetIfBool(ifValStr))
                                                {
                                                    ifItemStr = mif.Groups["IfItem"].Value;
                                                }
                                                else
                                                {
                                                    ifItemStr = mif.Groups["ElseItem"].Value;
                                                }

                                                //开始还原if标签中的内容
                                                if (!string.IsNullOrEmpty(ifItemStr))
                                                {
                                                    if (ifItemStr.Contains("<!--IfTop>") && ifItemStr.Contains("<IfTop-->"))
                                                    {
                                                        try
                                                        {
                                                            ifItemStr = ifItemStr.Replace("<!--IfTop>", "<!-->");
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            ifItemStr = ifItemStr.Replace("<IfTop-->", "</!-->");
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            ifItemStr = ifItemStr.Replace("#IfLBB", "{");
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            ifItemStr = ifItemStr.Replace("#IfBBL", "}");
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            ifItemStr = ifItemStr.Replace("TYPEIf*", "[*");
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            ifItemStr = ifItemStr.Replace("DATAIfITEM", "[");
                                                        }
                                                        catch { }
                                                        try
                                                        {
                                                            tmpRtnStr = tmpRtnStr.Replace(mif.Groups["IfLabel"].Value, GetResultStr(ifItemStr));
                                                        }
                                                        catch { }
                                                    }
                                                    else
                                                    {
                                                        tmpRtnStr = tmpRtnStr.Replace(mif.Groups["IfLabel"].Value, ifItemStr);
                                                    }
                                                }
                                                else
                                                {
                                                    tmpRtnStr = tmpRtnStr.Replace(mif.Groups["IfLabel"].Value, "");
                                                }
                                            }
                                        }
                                        #endregion
                                    }
                                }
                            }
                        }
                        resultStr = resultStr.Replace(m.Value, tmpRtnStr);
                    }
                }
                MatchCollection mrxCusVar = cusvar.Matches(resultStr);
                foreach (Match m in mrxCusVar)
                {
                    string cusVarName = m.Groups["CusVarName"].Value;
                    string cusVarVal = m.Groups["CusVarVal"].Value;
                    string tmpCusVarVal = m.Groups["CustomVar"].Value;
                    try
                    {
                        resultStr = resultStr.Replace(tmpCusVarVal, "");
                    }
                    catch { }
                    try
                    {
                        resultStr = resultStr.Replace("get" + cusVarName, cusVarVal);
                    }
                    catch { }
                }
                return resultStr;
            }

            return null;
        }

        private string GetItemValue(string _itemLabel, DataRow _row, string _colList, string _tblName)
        {
            string retVal = "";
            string itemName = "";
            if (!string.IsNullOrEmpty(_itemLabel) && !string.IsNullOrEmpty(_colList) && !string.IsNullOrEmpty(_tblName))
            {
                itemName = Regex.Match(_itemLabel, rxItemPat).Groups["HName"].Value;
                string itemLen = Regex.Match(_itemLabel, rxItemPat).Groups["PValue"].Value;


                string chkItem = tblNameList.GetColName(_colList, _tblName);
                itemName = tblNameList.GetColName(itemName, _tblName);

                foreach (string temp in chkItem.Split(','))
                {
                    if (itemName.Equals(temp))
                    {
                        retVal = _row[itemName].ToString();
                        break;
                    }
                }
                if (!string.IsNullOrEmpty(itemLen))
                {
                    if (retVal.Length > int.Parse(itemLen))
                    {
                        retVal = retVal.Substring(0, int.Parse(itemLen));
                    }
                }
            }
            return retVal;
        }
    }
}
