/*
 * Edits an existing product listing chosen by the id query value. On first load it wires
 * client-side input checks to the quantity and price boxes. It then fills the form from the MT_Pro
 * row through BindData and fills the category list from channel "5" through BindDataDropDownList,
 * preselecting classid when that value is given. addBtn_Click checks the category, description and
 * thumbnail rules and may upload a new picture into picPath. It then writes every field back with
 * one parameterized update and reloads the form, so the page shows what was stored.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using PRIRONOR.DBUtility;
namespace PRIRONOR.Web.admin.Pro
{
    public partial class Pro_Modi : PageBase
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label msg;
        protected DropDownList kind;
        protected TextBox brandname;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox type;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox type1;
        protected TextBox oldtype;
        protected TextBox sum;
        protected TextBox vipprice;
        protected TextBox price;
        protected RadioButtonList status;
        protected TextBox djguige;
        protected TextBox dxguige;
        protected TextBox jiekouway;
        protected TextBox color;
        protected TextBox life;
        protected FredCK.FCKeditorV2.FCKeditor FCKeditor1;
        protected CheckBox isPic;
        protected TextBox picPath;
        protected FileUpload FileUpload1;
        protected Button addBtn;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling only on the first request keeps a postback from overwriting the admin's
            // edits with database values before addBtn_Click reads them.
            if (!IsPostBack)
            {
                //验证只能输入正整数验证
                WebUtility.WebControlOnblur(sum);

                //验证只能输入货币类型验证
                WebUtility.WebControlOnblur(vipprice);
                WebUtility.WebControlOnblur(price);

                BindData(Request["id"]);
                BindDataDropDownList();
            }
        }
        public void BindData(string id)
        {
            // With no id the form is left blank.
            if (!string.IsNullOrEmpty(id))
            {
                SqlDataReader mRd;
                try
                {
                    // A non-numeric id makes int.Parse throw; the empty catch then leaves the form
                    // blank.
                    mRd = SqlHelper.ExecuteReader(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, "select * from MT_Pro where pro_id=" + int.Parse(id) + "");
                    while (mRd.Read())
                    {
                        brandname.Text = mRd["pro_brandName"].ToString();
                        mStoredKind = mRd["pro_kind"].ToString();

                        type.Text = mRd["pro_type"].ToString();
                        type1.Text = mRd["pro_type1"].ToString();
                        oldtype.Text = mRd["pro_oldtype"].ToString();

                        sum.Text = mRd["pro_sum"].ToString();

                        vipprice.Text = mRd["pro_vipprice"].ToString();
                        price.Text = mRd["pro_price"].ToString();

                        FCKeditor1.Value = mRd["pro_des"].ToString();

                        // The box is ticked only when the stored value is exactly "1".
                        isPic.Checked = (mRd["pro_ispic"].ToString() == "1" ? true : false);
                        picPath.Text = mRd["pro_picpath"].ToString();

                        // A stored status that is not one of the list's items is left unselected,
                        // since setting SelectedValue with it would throw.
                        if (status.Items.FindByValue(mRd["status"].ToString()) != null)
                            status.SelectedValue = mRd["status"].ToString();

                        //详情
                        djguige.Text = mRd["djguige"].ToString();//签约年限
                        dxguige.Text = mRd["dxguige"].ToString();//投资金额
                        jiekouway.Text = mRd["jiekouway"].ToString();//加盟区域
                        color.Text = mRd["color"].ToString();//加盟条件
                        life.Text = mRd["life"].ToString();//其他要求

                    }
                    mRd.Close();
                }
                catch
                { }
            }
        }
        private string mStoredKind;
        public void BindDataDropDownList()
        {
            SqlDataReader mRd;
            try
            {
                // Classes of channel "5" are read and handed, together with the kind list, to
                // BindDropDownList_Class.
                mRd = new PRIRONOR.BLL.MT_ChannelClass().SelectChannelClass_Reader("5");

                PRIRONOR.BLL.MT_ChannelClass mtClassBll = new PRIRONOR.BLL.MT_ChannelClass();
                mtClassBll.BindDropDownList_Class("5", kind, mRd);

                if (!string.IsNullOrEmpty(Request["classid"]))
                {
                    // The category is preselected from the classid query value, or else from the
                    // stored category. An unknown classid throws, and the catch leaves the default selection.
                    kind.SelectedValue = Request["classid"];
                }
                else if (!string.IsNullOrEmpty(mStoredKind) && kind.Items.FindByValue(mStoredKind) != null)
                {
                    kind.SelectedValue = mStoredKind;
                }


            }
            catch
            { }
        }
        protected void addBtn_Click(object sender, EventArgs e)
        {
            // IsValid reflects the page's validators, such as the required fields for brand and
            // type.
            if (this.Page.IsValid)
            {
                bool IsContinue = true;

                //判断是否上传的图片路径值为空时不允许提交 

                if (kind.SelectedValue == "0")
                {
                    IsContinue = false;
                    msg.Text = "对不起！请选择产品的所属类别！如果暂没有类别请添加【<a href='../Class/Channel_Class_Add.aspx?channelID=5'>类别</a>】后再添加产品信息！ ";
                }
                // Both checks always run, so when both fail, only this later message is shown.
                if (string.IsNullOrEmpty(FCKeditor1.Value))
                {
                    IsContinue = false;
                    msg.Text = "对不起！请输入产品描述内容！";
                }

                // Nothing is uploaded or saved unless type and description are both filled in.
                if (!string.IsNullOrEmpty(type.Text) && !string.IsNullOrEmpty(FCKeditor1.Value))
                {
                    if (isPic.Checked)
                    {
                        // A newly chosen file takes precedence over any path already typed into
                        // picPath.
                        if (!string.IsNullOrEmpty(FileUpload1.FileName.ToString()))
                        {
                            //文件上传控件不为空，则调用生成上传图片路径值 
                            string picUrl = UploadFile.UploadPicFile(FileUpload1, "ArtUploadPic", "propic", Convert.ToInt32(UploadFile.PrintMaxSize));
                            // The upload helper's result is taken as a failure whenever it
                            // contains "error"; otherwise it is the new picture path.
                            if (picUrl.IndexOf("error") == -1)//不含有错误
                            {
                                picPath.Text = picUrl;
                            }
                            else
                            {
                                IsContinue = false;
                                msg.Text = "上传失败！" + picUrl;
                            }
                        }
                        else
                        {
                            // With no new file, an existing or typed path is enough for a listing
                            // marked as having a thumbnail.
                            if (string.IsNullOrEmpty(picPath.Text.ToString()))
                            {
                                //文件上传控件与图片路径值均为空时不允许通过 
                                IsContinue = false;
                                msg.Text = "你设置该产品为：包含缩略图片，但你当前尚未选择所要上传的图片或直接在 [缩略图片路径]中输入指定图片路径，请检查！";
                            }
                        }
                    }

                    if (IsContinue)
                    {
                        //基本信息
                        string mCommand = "update MT_Pro set pro_kind=@pro_kind,pro_brandName=@pro_brandName,pro_type=@pro_type,pro_type1=@pro_type1,pro_oldtype=@pro_oldtype,pro_sum=@pro_sum,pro_vipprice=@pro_vipprice,pro_price=@pro_price,pro_des=@pro_des,pro_ispic=@pro_ispic,pro_picpath=@pro_picpath,status=@status,djguige =@djguige,dxguige=@dxguige,jiekouway=@jiekouway,color=@color,life=@life " +
                                         " where pro_id=" + int.Parse(Request["id"]);

                        // The order of these parameters must match the index assignments below, 0
                        // through 16.
                        SqlParameter[] mProSpar ={                                    
                                   new SqlParameter("@pro_kind",SqlDbType.Int), 
                                    new SqlParameter("@pro_brandName",SqlDbType.NVarChar,45), 
                                    new SqlParameter("@pro_type",SqlDbType.NVarChar,50), 
                                    new SqlParameter("@pro_type1",SqlDbType.NVarChar,50), 
                                    new SqlParameter("@pro_oldtype",SqlDbType.NVarChar,50), 
                                   new SqlParameter("@pro_sum",SqlDbType.NVarChar,50),  
                                   new SqlParameter("@pro_vipprice",SqlDbType.Decimal),                                 
                                   new SqlParameter("@pro_price",SqlDbType.Decimal),
                                   new SqlParameter("@pro_des",SqlDbType.NText),      
                                   new SqlParameter("@pro_ispic",SqlDbType.TinyInt),      
                                   new SqlParameter("@pro_picpath",SqlDbType.NVarChar,150),
                                    new SqlParameter("@status",SqlDbType.NVarChar,10),
                                    // 详情  
                                     new SqlParameter("@djguige",SqlDbType.NVarChar,50),
                                      new SqlParameter("@dxguige",SqlDbType.NVarChar,50),
                                       new SqlParameter("@jiekouway",SqlDbType.NVarChar,50),
                                        new SqlParameter("@color",SqlDbType.NVarChar,50),
                                          new SqlParameter("@life",SqlDbType.NVarChar,50)
                               };
                        //基本信息
                        int mKindid = 0;
                        // A non-numeric category value falls back to 0.
                        try { mKindid = int.Parse(kind.SelectedValue.ToString()); }
                        catch { }
                        mProSpar[0].Value = mKindid;
                        mProSpar[1].Value = brandname.Text.ToString();
                        mProSpar[2].Value = type.Text.ToString();
                        mProSpar[3].Value = type1.Text.ToString();
                        mProSpar[4].Value = oldtype.Text.ToString();
                        mProSpar[5].Value = sum.Text.ToString();

                        decimal mvipPrice = new decimal(0);
                        decimal mPrice = new decimal(0);
                        // A price that does not parse, such as "12.5a", is stored as 0 rather than
                        // stopping the save.
                        try { mvipPrice = Convert.ToDecimal(vipprice.Text); }
                        catch { }
                        try { mPrice = Convert.ToDecimal(price.Text); }
                        catch { }

                        mProSpar[6].Value = mvipPrice;
                        mProSpar[7].Value = mPrice;

                        mProSpar[8].Value = FCKeditor1.Value;
                        // Stored as "1" or "0" in a TinyInt column, which BindData reads back by
                        // comparing with "1".
                        mProSpar[9].Value = isPic.Checked == true ? "1" : "0"; 
                        mProSpar[10].Value = picPath.Text;

                        mProSpar[11].Value = status.SelectedValue;

                        mProSpar[12].Value = djguige.Text;
                        mProSpar[13].Value = dxguige.Text;
                        mProSpar[14].Value = jiekouway.Text;
                        mProSpar[15].Value = color.Text;
                        mProSpar[16].Value = life.Text;

                        int mmm = SqlHelper.ExecuteNonQuery(SqlHelper.ConnectionStringLocalTransaction, CommandType.Text, mCommand, mProSpar);
                        // ExecuteNonQuery's row count must be above 0, so a count of 0, as
                        // when no row has this id, is reported as a failure.
                        if (mmm > 0)
                        {
                            msg.Text = "修改产品信息成功！";
                            // Reloading shows the values as stored, for example 0 where a price
                            // could not be parsed.
                            BindData(Request["id"]);

                        }
                        else
                        {
                            msg.Text = "抱歉！修改产品信息失败！";
                        }
                    }
                }
            }




        }
    }
}
