/*
 * Looks up the stored content of a custom label by its name in MT_CusLabels.
 */
using PRIRONOR.DBUtility;
using System.Data;
using System.Data.SqlClient;

namespace PRIRONOR.TemplateAction
{
    public class CustomData
    {
        #region 自定义标签属性
        #region 获取自定义标签值
        public static string GetCusLabelVal(string _cusLabel)
        {
            if (!string.IsNullOrEmpty(_cusLabel))
            {
                try
                {
                    // Takes CusLabel_Content from the first matching row, with the name bound as a
                    // parameter. An empty name gives "", and any exception returns the label name
                    // itself.
                    return (string)SqlHelper.ExecuteScalar(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select top 1  CusLabel_Content from MT_CusLabels where CusLabel_Name=@CusLabel_Name", new SqlParameter("@CusLabel_Name", _cusLabel));
                }
                catch
                {
                    return _cusLabel;
                }
            }
            else
            {
                return "";
            }
        }
        #endregion
        #endregion
    }
}
