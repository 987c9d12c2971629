/*
 * Drives the admin catalogue pages through a Browser session and checks both the HTML they return
 * and the rows and files they leave behind. Rows that no page creates, such as product types and
 * attributes, are seeded straight through SqlHelper; classes are added through the same stored
 * procedure the class pages use. The helpers chain in order: NewType and NewClass return the new
 * ids, ChooseClass fires the add page's class postback, PostProduct fills the add form with
 * defaults that a test can override, and AddProduct joins these and looks up the product id by its
 * name. Each test uses names of its own so that these name lookups find only its own rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;
using PRIRONOR.DBUtility;
using Xunit;

namespace PRIRONOR.Tests
{
    // The administration's catalogue pages (products and their pictures, specs, types, product
    // classes, trade categories, printer brands, hot keywords), used from the admin frame as a
    // browser would, on the site that test.sh starts with a fresh database.
    public class AdminCatalogueTests
    {
        /// <summary>
        /// File content used for uploads. Tests compare the bytes the site later serves against
        /// this array, which shows the stored file is the one that was sent.
        /// </summary>
        private static readonly byte[] Png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3 };

        /// <summary>
        /// Converts the first value of the query to an int. The tests use it for counts and for ids
        /// read back by max() or by name.
        /// </summary>
        private static int Scalar(string sql)
        {
            return System.Convert.ToInt32(SqlHelper.ExecuteScalar(sql));
        }

        // A product class: a class of channel 5 added as the class pages add it, then given a type.
        private static int NewClass(string name, int typeId)
        {
            // Parent 0 and channel 5 make this a top-level class of the product channel, as the
            // class pages would add it.
            SqlHelper.ExecuteNonQuery(CommandType.StoredProcedure, "sp_Class_Insert", new SqlParameter("@Class_Name", name),
                new SqlParameter("@Parent_ID", 0), new SqlParameter("@Class_Des", ""), new SqlParameter("@Channel_ID", 5));
            // The new class's id is read back as the highest Class_ID. This only holds if no other
            // class row is inserted between these two statements.
            int id = Scalar("select max(Class_ID) from Class");
            // The type is set by a direct update. A typeId of 0 or less leaves the class without
            // one. Every caller here passes a type.
            if (typeId > 0) SqlHelper.ExecuteNonQuery("update Class set Class_typeid=" + typeId + " where Class_ID=" + id);
            return id;
        }

        // A product type (no page adds one) with the seed spec 1 (颜色: 黑色,白色).
        private static int NewType(string name)
        {
            // standardid '1' links the type to seed spec 1, so its values (e.g. 白色) appear on the
            // add page once a class of this type is chosen. The name goes into the SQL text as it
            // stands.
            SqlHelper.ExecuteNonQuery("insert into MT_type(typename, standardid, attributes) values('" + name + "', '1', '')");
            // The new type's id is taken as the highest id in MT_type, in the same way NewClass
            // does it.
            return Scalar("select max(id) from MT_type");
        }

        // The add page after the class is chosen (its AutoPostBack), offering the class's type.
        private static string ChooseClass(Browser browser, int classId)
        {
            // The page is fetched first because the postback is posted against it.
            string page = browser.Get("admin/Pro/Pro_Add.aspx");
            // Setting __EVENTTARGET to "kind" makes the page handle the post as a change of the
            // class dropdown. "kind" carries the class id, so the page that comes back offers that
            // class's type, specs and attributes.
            return browser.PostBack("admin/Pro/Pro_Add.aspx", page, new Dictionary<string, string> { { "__EVENTTARGET", "kind" }, { "__EVENTARGUMENT", "" }, { "kind", classId.ToString() } });
        }

        private static string PostProduct(Browser browser, string page, string name, Dictionary<string, string> more = null)
        {
            // Defaults for a valid product: the name in "type", model T100, unit 个, vipprice 80
            // and price 100, and a non-empty FCKeditor1, since the page refuses an empty
            // description. hidpic and hidstyoe are left empty (no picture, no spec). addBtn's
            // value marks the post as a click on the add button.
            Dictionary<string, string> fields = new Dictionary<string, string> {
                { "type", name }, { "type1", "T100" }, { "sum", "个" }, { "vipprice", "80" }, { "price", "100" }, { "txtscore", "" },
                { "txtLiit", "" }, { "FCKeditor1", "<p>" + name + "</p>" }, { "txtbao", "" }, { "FCKeditor2", "" }, { "txtshou", "" },
                { "hidpic", "" }, { "hidstyoe", "" }, { "addBtn", "添加商品" } };
            // Entries in more replace a default with the same key or add a field, e.g. Senbtn0. A
            // null more leaves the defaults unchanged.
            foreach (KeyValuePair<string, string> field in more ?? new Dictionary<string, string>()) fields[field.Key] = field.Value;
            return browser.PostBack("admin/Pro/Pro_Add.aspx", page, fields);
        }

        /// <summary>
        /// Fails the test unless the page reports success. It then returns the id of the newest
        /// product with that name.
        /// </summary>
        private static int AddProduct(Browser browser, string name, int classId)
        {
            Assert.Contains("添加商品信息成功", PostProduct(browser, ChooseClass(browser, classId), name));
            return ProductId(name);
        }

        private static int ProductId(string name)
        {
            // max() picks the latest product with this name, so a test that reuses a name gets its
            // own newest row.
            return Scalar("select max(pro_id) from MT_Pro where pro_type='" + name + "'");
        }

        private static string Message(string page)
        {
            // Takes the inner text of the first span with id "msg", matched lazily. It returns an
            // empty string when the page has no such span.
            return Regex.Match(page, "<span id=\"msg\"[^>]*>(.*?)</span>").Groups[1].Value;
        }

        [Fact]
        public void ProductIsAddedWithTheTypesSpecsAttributesAndAPicture()
        {
            // The type gets an attribute row (材质, values 塑料 and 金属, butestyint 1). The add page
            // then shows it as a select.
            int type = NewType("喷墨类");
            SqlHelper.ExecuteNonQuery("insert into MT_butes(typeid, butesname, butesdes, butestyint) values(" + type + ", '材质', '塑料,金属', 1)");
            Browser browser = Browser.Admin();
            string page = ChooseClass(browser, NewClass("墨盒", type));
            // After the class is chosen, the type list holds the class's type.
            Assert.Contains("<option value=\"" + type + "\">喷墨类</option>", page);
            // The attribute's values become options of Senbtn0. Their values are the positions 0
            // and 1, and 'n' stands for no choice.
            Assert.Contains("<select name=\"Senbtn0\" id=\"Senbtn0\"><option value='n'>请选择</option><option value='0'>塑料</option><option value='1'>金属</option>", page);
            // Seed spec 1 appears as inputs named cp_1, one per value.
            Assert.Contains("value='白色' id='' name='cp_1'", page);

            // With an empty description the page answers in msg and saves nothing, which the next
            // line confirms.
            Assert.Contains("请输入商品描述内容", Message(PostProduct(browser, page, "墨盒一号", new Dictionary<string, string> { { "FCKeditor1", "" } })));
            Assert.Equal(0, Scalar("select count(*) from MT_Pro where pro_type='墨盒一号'"));

            // the picture as the page's uploader leaves it under ~/UpFile (the code holds no such uploader)
            string picture = "add" + System.DateTime.Now.Ticks + ".png";
            // The file name carries the clock ticks, so repeated runs write different files.
            File.WriteAllBytes(Browser.SiteFile("UpFile/" + picture), Png);
            // Senbtn0 "1" picks the second value (金属). hidstyoe holds spec id and value as "1|黑色".
            // hidpic points at the file just written.
            Assert.Contains("添加商品信息成功", PostProduct(browser, page, "墨盒一号", new Dictionary<string, string> {
                { "Senbtn0", "1" }, { "hidstyoe", "1|黑色" }, { "hidpic", "/UpFile/" + picture } }));
            int id = ProductId("墨盒一号");
            using (SqlDataReader row = SqlHelper.ExecuteReader("select pro_brandName, protypeid, btnid, Stockst, pro_picpath, pro_price from MT_Pro where pro_id=" + id))
            {
                Assert.True(row.Read());
                // Expected columns in order: a default brand name, since none was posted; the
                // product type; btnid as attribute id, "|", then chosen index (an attribute id of
                // 7 gives "7|1"); the posted spec; the picture path under /UpFile/propic/ with the
                // same file name; and the price 100.
                Assert.Equal(new object[] { "默认品牌", type, Scalar("select id from MT_butes where typeid=" + type) + "|1", "1|黑色", "/UpFile/propic/" + picture, 100m },
                    new object[] { row[0], row[1], row[2], row[3], row[4], row[5] });
            }
            // The same path is also stored as a gallery row of the product.
            Assert.Equal("/UpFile/propic/" + picture, SqlHelper.ExecuteScalar("select propicUrl from MT_Propic where proid=" + id));
            // The site serves the file from its new path with the original bytes.
            Assert.Equal(Png, browser.GetBytes("UpFile/propic/" + picture));
        }

        [Fact]
        public void ProductListSearchesByNameClassAndStock()
        {
            Browser browser = Browser.Admin();
            // Both classes get type 1 so that AddProduct can pass through ChooseClass.
            int printers = NewClass("打印机配件", 1);
            AddProduct(browser, "FindA", printers);
            AddProduct(browser, "FindB", NewClass("纸张", 1));
            // FindB's stock is set to 0 directly, to test the stock filter.
            SqlHelper.ExecuteNonQuery("update MT_Pro set Stock=0 where pro_type='FindB'");
            string list = browser.Get("admin/Pro/Pro_Manage.aspx");
            Assert.Contains("<td>FindA</td>", list);
            // The keyword "Find" matches both names, so only kindid can leave FindB out.
            string found = browser.PostBack("admin/Pro/Pro_Manage.aspx", list, new Dictionary<string, string> { { "keyword", "Find" }, { "brandtext", "" }, { "kindid", printers.ToString() }, { "searchBtn", "搜索" } });
            Assert.Contains("<td>FindA</td>", found);
            Assert.DoesNotContain("<td>FindB</td>", found);
            // dbStock "0" keeps FindB and drops FindA, whose stock after adding is not 0.
            found = browser.PostBack("admin/Pro/Pro_Manage.aspx", list, new Dictionary<string, string> { { "keyword", "Find" }, { "brandtext", "" }, { "dbStock", "0" }, { "searchBtn", "搜索" } });
            Assert.Contains("<td>FindB</td>", found);
            Assert.DoesNotContain("<td>FindA</td>", found);
            // The keyword can also come in the query string. With no match, the list shows a
            // message instead of rows.
            Assert.Contains("未找到相关记录", browser.Get("admin/Pro/Pro_Manage.aspx?keyword=nothing-like-it"));
        }

        [Fact]
        public void ProductFlagsAreSwitchedFromTheList()
        {
            Browser browser = Browser.Admin();
            int id = AddProduct(browser, "开关商品", NewClass("开关类", 1));
            // The list is opened before its links are followed, as a browser would do.
            browser.Get("admin/Pro/Pro_Manage.aspx");
            // hotid with action=1 sets the hot flag. The page then redirects to the plain list,
            // which is why browser.Url ends without a query.
            string list = browser.Get("admin/Pro/Pro_Manage.aspx?hotid=" + id + "&action=1");
            Assert.EndsWith("/admin/Pro/Pro_Manage.aspx", browser.Url);
            // Once the flag is set, the row shows 是 and links to action=0, which clears it.
            Assert.Contains("Pro_Manage.aspx?hotid=" + id + "&action=0'>是", list);
            browser.Get("admin/Pro/Pro_Manage.aspx?isid=" + id + "&action=1");
            // statusid, like isid and id, is switched by the same query pattern. Setting it to 0
            // shows 否 with a link to action=1.
            browser.Get("admin/Pro/Pro_Manage.aspx?statusid=" + id + "&action=0");
            list = browser.Get("admin/Pro/Pro_Manage.aspx?id=" + id + "&action=0");
            Assert.Contains("Pro_Manage.aspx?isid=" + id + "&action=0'>是", list);
            Assert.Contains("Pro_Manage.aspx?statusid=" + id + "&action=1'>否", list);
            Assert.Contains("Pro_Manage.aspx?id=" + id + "&action=1'>否", list);
        }

        [Fact]
        public void ProductIsDeletedWithItsPicturesOneOrSeveralAtATime()
        {
            Browser browser = Browser.Admin();
            int classId = NewClass("删除类", 1);
            int one = AddProduct(browser, "删除甲", classId), two = AddProduct(browser, "删除乙", classId);
            string page = browser.Get("admin/Pro/Proaddpic.aspx?proid=" + one);
            // Uploads through the gallery page, so the product has a picture file to be deleted
            // with it.
            browser.PostFile("admin/Pro/Proaddpic.aspx?proid=" + one, page, new Dictionary<string, string> { { "slupbtn", "上 传" } }, "slupfile", "g.png", Png, "image/png");
            // The stored URL is mapped to its file on the site's disk.
            string picture = Browser.SiteFile(SqlHelper.ExecuteScalar("select propicUrl from MT_Propic where proid=" + one).ToString());
            Assert.True(File.Exists(picture));

            browser.Get("admin/Pro/Pro_Manage.aspx");
            // Deleting by delid removes the product, its gallery rows and its picture files, as
            // the next lines check.
            string list = browser.Get("admin/Pro/Pro_Manage.aspx?delid=" + one + "&action=del");
            Assert.DoesNotContain("<td>删除甲</td>", list);
            Assert.False(File.Exists(picture));
            Assert.Equal(0, Scalar("select count(*) from MT_Propic where proid=" + one));
            // Several products are deleted at once through valuelist, a comma-terminated list of
            // ids.
            list = browser.PostBack("admin/Pro/Pro_Manage.aspx", list, new Dictionary<string, string> { { "valuelist", two + "," }, { "delBtn", "删除选中" } });
            Assert.DoesNotContain("<td>删除乙</td>", list);
            Assert.Equal(0, Scalar("select count(*) from MT_Pro where pro_id=" + two));
        }

        [Fact]
        public void ProductIsEditedButNotWithoutADescription()
        {
            Browser browser = Browser.Admin();
            int classId = NewClass("修改类", 1);
            int id = AddProduct(browser, "修改前", classId);
            // The edit page needs both the product id and its class id.
            string path = "admin/Pro/Pro_Modi.aspx?id=" + id + "&classid=" + classId;
            string page = browser.Get(path);
            Assert.Contains("value=\"修改前\"", page);
            // The saved description is shown HTML-encoded in the editor's field.
            Assert.Contains("&lt;p&gt;修改前&lt;/p&gt;", page);
            // As on the add page, an empty description is refused.
            Assert.Contains("请输入商品描述内容", Message(browser.PostBack(path, page, new Dictionary<string, string> { { "FCKeditor1", "" }, { "addBtn", "修改商品" } })));
            string saved = browser.PostBack(path, page, new Dictionary<string, string> { { "type", "修改后" }, { "vipprice", "75.5" }, { "hidstyoe", "1|白色" }, { "addBtn", "修改商品" } });
            Assert.Contains("修改商品信息成功", saved);
            // The member price is stored as the decimal 75.5. The query also checks that the new
            // name was saved on the same product id.
            Assert.Equal(75.5m, SqlHelper.ExecuteScalar("select pro_vipprice from MT_Pro where pro_type='修改后' and pro_id=" + id));
            // The posted spec value comes back checked when the product is opened again.
            Assert.Contains("checked='checked'  onclick='getstat()' value='白色'", browser.Get(path));
        }

        [Fact]
        public void ProductPricesAreChanged()
        {
            Browser browser = Browser.Admin();
            int id = AddProduct(browser, "改价商品", NewClass("改价类", 1));
            string path = "admin/Pro/Pro_ModiPrice.aspx?id=" + id;
            string page = browser.Get(path);
            // The member price of 80 that AddProduct posts is shown with two decimals.
            Assert.Contains("value=\"80.00\"", page);
            page = browser.PostBack(path, page, new Dictionary<string, string> { { "vipprice", "66.6" }, { "price", "88" }, { "modiBtn", "修 改" } });
            Assert.Contains("修改成功", Message(page));
            // The new prices come back formatted the same way: 66.6 shows as 66.60 and 88 as
            // 88.00.
            Assert.Contains("value=\"66.60\"", page);
            Assert.Contains("value=\"88.00\"", page);
        }

        [Fact]
        public void ThumbnailIsUploadedAndShownButOnlyAPicture()
        {
            Browser browser = Browser.Admin();
            int id = AddProduct(browser, "缩略图商品", NewClass("缩略图类", 1));
            string path = "admin/Pro/Pro_Pic.aspx?id=" + id;
            string page = browser.Get(path);
            Dictionary<string, string> fields = new Dictionary<string, string> { { "isPic", "on" }, { "picPath", "" }, { "hcmodiBtn", "修 改" } };
            // With isPic on, a post without a file is refused with a message.
            Assert.Contains("尚未选择所要上传的图片", Message(browser.PostBack(path, page, fields)));
            // A file of a type the page does not accept, here plain text, is refused.
            Assert.Contains("暂不支持你所上传的文件类型", Message(browser.PostFile(path, page, fields, "FileUpload1", "a.txt", new byte[] { 65 }, "text/plain")));
            Assert.Contains("修改成功", Message(browser.PostFile(path, page, fields, "FileUpload1", "t.png", Png, "image/png")));
            // Reading with pro_ispic=1 also shows that the flag was saved along with the path.
            string picture = (string)SqlHelper.ExecuteScalar("select pro_picpath from MT_Pro where pro_ispic=1 and pro_id=" + id);
            // The thumbnail path is stored without a leading slash, under ArtUploadPic/propic.
            Assert.StartsWith("ArtUploadPic/propic", picture);
            Assert.Equal(Png, browser.GetBytes(picture));
        }

        [Fact]
        public void GalleryPictureIsUploadedShownAndDeleted()
        {
            Browser browser = Browser.Admin();
            int id = AddProduct(browser, "图片商品", NewClass("图片类", 1));
            string path = "admin/Pro/Proaddpic.aspx?proid=" + id;
            string page = browser.Get(path);
            // A product with no gallery pictures shows this notice.
            Assert.Contains("暂无任何商品图片", page);
            // Posting the upload button without a file is refused.
            Assert.Contains("请上传图片", browser.PostBack(path, page, new Dictionary<string, string> { { "slpicpath", "" }, { "slupbtn", "上 传" } }));
            Assert.Contains("上传成功", browser.PostFile(path, page, new Dictionary<string, string> { { "slupbtn", "上 传" } }, "slupfile", "g.png", Png, "image/png"));
            string url = (string)SqlHelper.ExecuteScalar("select propicUrl from MT_Propic where proid=" + id);
            Assert.Equal(Png, browser.GetBytes(url));
            page = browser.Get(path);
            // The page links each picture relative to admin/Pro, hence the "../../" before the
            // stored URL.
            Assert.Contains("<img src=\"../../" + url + "\"", page);
            int picture = Scalar("select id from MT_Propic where proid=" + id);
            // IID names the gallery row and P its file. Afterwards the gallery is empty again and
            // the file is gone.
            Assert.Contains("暂无任何商品图片", browser.Get(path + "&IID=" + picture + "&P=" + url));
            Assert.False(File.Exists(Browser.SiteFile(url)));
            // The finish button leads to a page that links back to product management.
            Assert.Contains("返回商品管理", browser.PostBack(path, page, new Dictionary<string, string> { { "btnnext", "完 成" } }));
        }

        [Fact]
        public void PointsProductIsSetListedSwitchedAndDeleted()
        {
            Browser browser = Browser.Admin();
            int classId = NewClass("积分类", 1);
            int one = AddProduct(browser, "PointsA", classId), two = AddProduct(browser, "PointsB", classId);
            foreach (int id in new[] { one, two })
            {
                string page = browser.Get("admin/Pro/Pro_score.aspx?id=" + id);
                // Saving a score of 300 puts the product on the points product list.
                Assert.Contains("修改商品积分成功", browser.PostBack("admin/Pro/Pro_score.aspx?id=" + id, page, new Dictionary<string, string> { { "type1", "300" }, { "addBtn", "保 存" } }));
            }
            string list = browser.Get("admin/Pro/Pro_Manageso.aspx");
            Assert.Contains("<td>PointsA</td>", list);
            Assert.Contains("<td>300</td>", list);
            string found = browser.PostBack("admin/Pro/Pro_Manageso.aspx", list, new Dictionary<string, string> { { "keyword", "PointsA" }, { "brandtext", "" }, { "searchBtn", "搜索" } });
            Assert.DoesNotContain("<td>PointsB</td>", found);
            // Hot flags switch on this list in the same way as on Pro_Manage.aspx.
            Assert.Contains("Pro_Manageso.aspx?hotid=" + one + "&action=0'>是", browser.Get("admin/Pro/Pro_Manageso.aspx?hotid=" + one + "&action=1"));

            string score = browser.Get("admin/Pro/Pro_score.aspx?id=" + one);
            // Saving an empty score takes PointsA off the points list, as the check below shows.
            browser.PostBack("admin/Pro/Pro_score.aspx?id=" + one, score, new Dictionary<string, string> { { "type1", "" }, { "addBtn", "保 存" } });
            browser.Get("admin/Pro/Pro_Manageso.aspx");
            // Deleting from the points list removes the product row itself, not just its score.
            list = browser.Get("admin/Pro/Pro_Manageso.aspx?delid=" + two + "&action=del");
            Assert.DoesNotContain("<td>PointsA</td>", list);
            Assert.DoesNotContain("<td>PointsB</td>", list);
            Assert.Equal(0, Scalar("select count(*) from MT_Pro where pro_id=" + two));
        }

        [Fact]
        public void SpecIsAddedListedAndDeleted()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/Pro/addspec.aspx");
            // With an empty name the page reports a missing value and prompts for the spec name.
            string refused = browser.PostBack("admin/Pro/addspec.aspx", page, new Dictionary<string, string> { { "ad_name", "" }, { "ad_des", "" }, { "txtspace", "A4" }, { "AdAddBtn", "添 加" } });
            Assert.Contains("必须值未填写", Message(refused));
            Assert.Contains("请输入规格名称", refused);
            foreach (string name in new[] { "纸型", "容量" })
                Assert.Contains("添加规格成功", Message(browser.PostBack("admin/Pro/addspec.aspx", page, new Dictionary<string, string> { { "ad_name", name }, { "ad_des", "说明" }, { "txtspace", "甲,乙," }, { "AdAddBtn", "添 加" } })));
            int paper = Scalar("select id from MT_standard where standardname='纸型'"), size = Scalar("select id from MT_standard where standardname='容量'");
            string list = browser.Get("admin/Pro/speclist.aspx");
            Assert.Contains("纸型(说明)</a></td><td>甲,乙</td>", list);
            // Deleting by spaceid returns the list, which still shows the other spec.
            Assert.Contains("容量(说明)</a>", browser.Get("admin/Pro/speclist.aspx?spaceid=" + paper + "&actionDel=del"));
            list = browser.Get("admin/Pro/speclist.aspx");
            Assert.DoesNotContain("纸型", list);
            // The remaining spec is deleted through the comma-terminated valuelist.
            list = browser.PostBack("admin/Pro/speclist.aspx", list, new Dictionary<string, string> { { "valuelist", size + "," }, { "delBtn", "删除选中" } });
            Assert.DoesNotContain("容量", list);
        }

        [Fact]
        public void ProductTypeGetsSpecsAndAttributes()
        {
            int type = NewType("待改类型");
            Browser browser = Browser.Admin();
            string path = "admin/Pro/ProType_Modify.aspx?tid=" + type;
            string page = browser.Get(path);
            Assert.Contains("value=\"待改类型\"", page);
            // Spec 1 is checked because NewType links every type to it.
            Assert.Contains("<input type=\"checkbox\" name=\"spec\" value=\"1\" checked='checked' />", page);
            // The new name goes in "required". valuelist keeps spec 1, ckx_id and txtbutesdes add
            // the attribute 接口 with its values, and Hidcbox "1" is saved as butestyint 1. An empty
            // hiddeles deletes no attributes.
            string saved = browser.PostBack(path, page, new Dictionary<string, string> {
                { "required", "激光类型" }, { "requireds", "说明" }, { "valuelist", "1" }, { "ckx_id", "接口" }, { "txtbutesdes", "USB,网络" },
                { "valuscobx", "0" }, { "hiddes", "USB,网络" }, { "Hidcbox", "1" }, { "hiddeles", "" }, { "btncun", "保 存" } });
            Assert.Contains("修改商品类型成功", saved);
            Assert.Equal("激光类型", SqlHelper.ExecuteScalar("select typename from MT_type where id=" + type));
            page = browser.Get(path);
            Assert.Contains("name=\"ckx_id\" type=\"text\" maxlength=\"10\" value=\"接口\"", page);
            // Scalar fails the test if no attribute row matches every posted value.
            int attribute = Scalar("select id from MT_butes where butesname='接口' and butesdes='USB,网络' and butestyint=1 and typeid=" + type);
            // Clearing the new-attribute fields and listing the attribute's id in hiddeles deletes
            // it, which leaves the type without attributes.
            browser.PostBack(path, page, new Dictionary<string, string> {
                { "ckx_id", "" }, { "valuscobx", "" }, { "hiddes", "" }, { "Hidcbox", "" }, { "hiddeles", attribute + "," }, { "btncun", "保 存" } });
            Assert.Equal(0, Scalar("select count(*) from MT_butes where typeid=" + type));
        }

        [Fact]
        public void ProductClassGetsTheTypeThatTheAddPageOffers()
        {
            int type = NewType("分类用类型");
            Browser browser = Browser.Admin();
            // Links are taken from the admin frame by their text. They are relative to admin/.
            string frame = browser.Get("admin/ManageCenter.aspx"), add = "admin/" + FrontTests.Href(frame, "添加商品分类");
            Assert.Contains("添加类别成功", browser.PostBack(add, browser.Get(add), new Dictionary<string, string> { { "ClassName_Text", "新分类" }, { "ClassDes_Text", "" }, { "ClassAddBtn", "添加类别" } }));
            string list = browser.Get("admin/" + FrontTests.Href(frame, "商品分类管理"));
            // The class's edit link follows its name in the list. Group 1 is the page path and
            // group 2 the class id.
            Match link = Regex.Match(list, "新分类&nbsp;.*?<a href='(Pro_Class__Modify.aspx\\?Class_ID=(\\d+))'", RegexOptions.Singleline);
            int classId = int.Parse(link.Groups[2].Value);
            // a class that has no type yet can be chosen (the type list is then empty)
            Assert.Contains("<option value=\"0\"></option>", ChooseClass(browser, classId));
            string path = "admin/Class/" + link.Groups[1].Value;
            string page = browser.Get(path);
            Assert.Contains("value=\"新分类\"", page);
            // An empty name is refused.
            Assert.Contains("请输入类别名称", browser.PostBack(path, page, new Dictionary<string, string> { { "Class_Name", "" }, { "modiBtn", "修 改" } }));
            // Dbtype sets the class's type in the same post as the new name.
            Assert.Contains("修改成功", browser.PostBack(path, page, new Dictionary<string, string> { { "Class_Name", "改名分类" }, { "Dbtype", type.ToString() }, { "modiBtn", "修 改" } }));
            Assert.Equal("改名分类", SqlHelper.ExecuteScalar("select Class_Name from MT_Proclass where Class_ID=" + classId));
            // Once the class has a type, the add page offers it.
            Assert.Contains("<option value=\"" + type + "\">分类用类型</option>", ChooseClass(browser, classId));
        }

        [Fact]
        public void ProductClassWithASubClassIsNotDeletedAndKeepsItsProducts()
        {
            Browser browser = Browser.Admin();
            int parent = NewClass("有子类的分类", 1), product = AddProduct(browser, "父类商品", parent);
            string frame = browser.Get("admin/ManageCenter.aspx"), add = "admin/" + FrontTests.Href(frame, "添加商品分类");
            // ParentID_List makes the new class a child of the parent.
            Assert.Contains("添加类别成功", browser.PostBack(add, browser.Get(add), new Dictionary<string, string> { { "ClassName_Text", "子分类" }, { "ParentID_List", parent.ToString() }, { "ClassDes_Text", "" }, { "ClassAddBtn", "添加类别" } }));
            // A class that still has a subclass is not deleted. The product in it stays, as the
            // next line checks.
            Assert.Contains("不能删除", browser.Get("admin/Class/Channel_Class_Manage.aspx?Class_ID=" + parent + "&action=del&channelID=5"));
            Assert.Equal(1, Scalar("select count(*) from MT_Pro where pro_id=" + product));
        }

        [Fact]
        public void TradeCategoryIsAddedRenamedDeletedAndWrittenToJs()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/Brand/Trade_Class_Add.aspx");
            Assert.Contains("请输入分类名称", browser.PostBack("admin/Brand/Trade_Class_Add.aspx", page, new Dictionary<string, string> { { "tradeName", "" }, { "addBtn", "添 加" } }));
            foreach (string name in new[] { "行业甲", "行业乙" })
                Assert.Contains("location.href='Trade_Info.aspx'", browser.PostBack("admin/Brand/Trade_Class_Add.aspx", page, new Dictionary<string, string> { { "tradeName", name }, { "addBtn", "添 加" } }));
            // The test takes the last grid row, count minus one as a zero-based index, to be 行业乙,
            // the one added last. With 5 rows this gives Edit$4.
            int row = Scalar("select count(*) from MT_TradeClass") - 1;
            string list = browser.Get("admin/Brand/Trade_Info.aspx");
            Assert.Contains("<td>行业乙</td>", list);

            // PostEvent fires the grid's Edit command for that row, so the reply holds the row's
            // edit box.
            string edit = browser.PostEvent("admin/Brand/Trade_Info.aspx", list, "GridView_Class", "Edit$" + row);
            // The generated name of the edit box is read from the reply, since the test does not
            // know it.
            string box = Regex.Match(edit, "value=\"行业乙\" name=\"([^\"]*)\"").Groups[1].Value;
            // The save link's control name, ctlNN$ctl01, is read from the escaped __doPostBack
            // call so that it can be posted as the event target.
            string save = Regex.Match(edit, "__doPostBack\\(&#39;(GridView_Class\\$ctl\\d+\\$ctl01)&#39;").Groups[1].Value;
            // The name is posted with spaces around it. The list shows it trimmed.
            list = browser.PostBack("admin/Brand/Trade_Info.aspx", edit, new Dictionary<string, string> { { "__EVENTTARGET", save }, { "__EVENTARGUMENT", "" }, { box, " 行业丙 " } });
            Assert.Contains("<td>行业丙</td>", list);
            // Row index row-1 is 行业甲, added just before 行业乙.
            list = browser.PostEvent("admin/Brand/Trade_Info.aspx", list, "GridView_Class", "Delete$" + (row - 1));
            Assert.DoesNotContain("<td>行业甲</td>", list);

            // Button2 writes the categories to Js/TradeClass.js, which is checked below.
            Assert.Contains("Js生成成功", browser.PostBack("admin/Brand/Trade_Info.aspx", list, new Dictionary<string, string> { { "Button2", "生成Js文件" } }));
            int id = Scalar("select Class_ID from MT_TradeClass where Class_Name='行业丙'");
            string js = browser.Get("Js/TradeClass.js");
            Assert.Contains("\"行业丙\"", js);
            // The file declares one array per category, named with the category's id.
            Assert.Contains("var tradeClassSecs" + id + "=[", js);
            Assert.DoesNotContain("行业甲", js);
        }

        [Fact]
        public void PrinterBrandIsAddedRenamedAndDeleted()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/Brand/Trade_Class_Sec.aspx");
            Assert.Contains("请输入品牌名称", browser.PostBack("admin/Brand/Trade_Class_Sec.aspx", page, new Dictionary<string, string> { { "tradeName", "" }, { "addBtn", "添 加" } }));
            foreach (string name in new[] { "品牌甲", "品牌乙" })
                Assert.Contains("添加打印机品牌成功", Message(browser.PostBack("admin/Brand/Trade_Class_Sec.aspx", page, new Dictionary<string, string> { { "tradeName", name }, { "addBtn", "添 加" } })));
            // As with the trade categories, the last grid row is taken to be 品牌乙.
            int row = Scalar("select count(*) from MT_TradeClass_Sec") - 1;
            string list = browser.Get("admin/Brand/Trade_Info_Sec.aspx");
            string edit = browser.PostEvent("admin/Brand/Trade_Info_Sec.aspx", list, "GridView_Class", "Edit$" + row);
            string box = Regex.Match(edit, "value=\"品牌乙\" name=\"([^\"]*)\"").Groups[1].Value;
            string save = Regex.Match(edit, "__doPostBack\\(&#39;(GridView_Class\\$ctl\\d+\\$ctl01)&#39;").Groups[1].Value;
            list = browser.PostBack("admin/Brand/Trade_Info_Sec.aspx", edit, new Dictionary<string, string> { { "__EVENTTARGET", save }, { "__EVENTARGUMENT", "" }, { box, "品牌丙" } });
            Assert.Contains("<td>品牌丙</td>", list);
            // Deleting the row before it removes 品牌甲 and keeps the renamed 品牌丙.
            list = browser.PostEvent("admin/Brand/Trade_Info_Sec.aspx", list, "GridView_Class", "Delete$" + (row - 1));
            Assert.DoesNotContain("<td>品牌甲</td>", list);
            Assert.Contains("<td>品牌丙</td>", list);
        }

        [Fact]
        public void HotKeywordIsAddedEditedSearchedAndDeleted()
        {
            Browser browser = Browser.Admin();
            string page = browser.Get("admin/Score/prokeyseach.aspx");
            foreach (string key in new[] { "HotA", "HotB" })
                Assert.Contains("添加成功", Message(browser.PostBack("admin/Score/prokeyseach.aspx", page, new Dictionary<string, string> { { "vipprice", key }, { "price", "5" }, { "modiBtn", "保 存" } })));
            int one = Scalar("select id from MT_prokey where prokey='HotA'"), two = Scalar("select id from MT_prokey where prokey='HotB'");
            // With an id in the query, the same page edits that keyword instead of adding one.
            string path = "admin/Score/prokeyseach.aspx?id=" + one;
            page = browser.Get(path);
            Assert.Contains("value=\"HotA\"", page);
            Assert.Contains("修改成功", Message(browser.PostBack(path, page, new Dictionary<string, string> { { "vipprice", "HotC" }, { "price", "9" }, { "modiBtn", "保 存" } })));
            string list = browser.Get("admin/Score/prokeylist.aspx");
            // The list shows id, keyword and number in this order.
            Assert.Contains("<td>" + one + "</td><td>HotC</td><td>9</td>", list);
            string found = browser.PostBack("admin/Score/prokeylist.aspx", list, new Dictionary<string, string> { { "keyword", "HotB" }, { "searchBtn", "搜索" } });
            Assert.Contains("<td>HotB</td>", found);
            Assert.DoesNotContain("<td>HotC</td>", found);
            // A GET with delid deletes one keyword.
            Assert.DoesNotContain("<td>HotC</td>", browser.Get("admin/Score/prokeylist.aspx?delid=" + one));
            // keyword is posted empty so the whole list is searched while the ids in valuelist are
            // deleted.
            list = browser.PostBack("admin/Score/prokeylist.aspx", list, new Dictionary<string, string> { { "keyword", "" }, { "valuelist", two + "," }, { "delBtn", "删除选中" } });
            Assert.DoesNotContain("<td>HotB</td>", list);
        }
    }
}
