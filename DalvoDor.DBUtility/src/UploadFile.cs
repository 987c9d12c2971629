/*
 * Keeps three static string fields, named for article, ad and print maximum sizes; the static
 * constructor calls Startup, then old_acctor_mc.
 */
namespace DalvoDor.DBUtility
{
    public partial class UploadFile
    {
        private static string _ArticleMaxSize;
        private static string _AdMaxSize;
        private static string _PrintMaxSize;
        public UploadFile() { }
        static UploadFile()
        {
            DranoVelDalvodorCXECS.Startup();
            old_acctor_mc();
        }
    }
}
