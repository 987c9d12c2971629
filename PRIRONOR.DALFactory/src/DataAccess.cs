/*
 * Builds data-access objects by loading the assembly named in the "WebDAL" app setting and
 * creating a class from it by full name. Each factory method takes the same three steps, so the
 * configured assembly name must also be the namespace of each class. The caller gets the new
 * object cast to its interface.
 */
using System.Reflection;
using System.Configuration;
namespace PRIRONOR.DALFactory
{
	/// <summary>
	/// Abstract Factory pattern to create the DAL
	/// </summary>
	public sealed class DataAccess
	{
		/// <summary>
		/// Read once when the class is first used, so every factory method shares this value for
		/// the life of the application domain.
		/// </summary>
		private static readonly string path=ConfigurationManager.AppSettings["WebDAL"];

		/// <summary>
		/// 创建信息表操作实例
		/// </summary>
		public static PRIRONOR.IDAL.IMTChannel CreateMTChannel()
		{
			string ClassNamespace = path + ".MTChannel";
			// With WebDAL set to "A", this loads assembly A and creates "A.MTChannel".
			// CreateInstance returns null if the type is absent, and the cast below then passes
			// that null to the caller.
			object objType =Assembly.Load(path).CreateInstance(ClassNamespace);
            // Throws InvalidCastException if the created class does not implement the interface.
            return (PRIRONOR.IDAL.IMTChannel)objType;
		}
		/// <summary>
		/// 创建类型表操作实例
		/// </summary>
		public static PRIRONOR.IDAL.IMTChannelClass CreateMTChannelClass()
		{
			string ClassNamespace = path + ".MTChannelClass";
			object objType =Assembly.Load(path).CreateInstance(ClassNamespace);
            return (PRIRONOR.IDAL.IMTChannelClass)objType;
		}
		/// <summary>
		/// 创建信息表操作实例
		/// </summary>
		public static PRIRONOR.IDAL.IMTArticle CreateMTArticle()
		{
			string ClassNamespace = path + ".MTArticle";
			object objType =Assembly.Load(path).CreateInstance(ClassNamespace);
            return (PRIRONOR.IDAL.IMTArticle)objType;
		}
 
		/// <summary>
		/// 创建系统配置表操作实例
		/// </summary>
		public static PRIRONOR.IDAL.IConfig CreateMTConfig()
		{
			string ClassNamespace = path + ".Config";
			object objType =Assembly.Load(path).CreateInstance(ClassNamespace);
            return (PRIRONOR.IDAL.IConfig)objType;
		}

        public static PRIRONOR.IDAL.IMT_Link CreateMT_Link()
		{
            string ClassNamespace = path + ".MT_Link";
			object objType =Assembly.Load(path).CreateInstance(ClassNamespace);
            return (PRIRONOR.IDAL.IMT_Link)objType;
		}
        public static PRIRONOR.IDAL.Adminstrator CreateAdminInstance()
		{
			string ClassNamespace = path + ".Adminstrator";
			object objType =Assembly.Load(path).CreateInstance(ClassNamespace);
            return (PRIRONOR.IDAL.Adminstrator)objType;
        }
        public static IDAL.IMT_loginLog CreateMT_loginLog()
        {
            // Joining the parts gives the same "path.MT_loginLog" form as the other methods.
            string ClassNamespace = path + "." + "MT_loginLog";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (PRIRONOR.IDAL.IMT_loginLog)objType;        
        }
        public static PRIRONOR.IDAL.ITrade_Class CreateTrade_Class()
        {
            string ClassNamespace = path + "." + "Trade_Class";
            object objType = Assembly.Load(path).CreateInstance(ClassNamespace);
            return (PRIRONOR.IDAL.ITrade_Class)objType;
        }
    }
}
