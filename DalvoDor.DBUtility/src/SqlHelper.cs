/*
 * Abstract partial helper with a static cache of SqlParameter arrays keyed by string, plus a
 * read-only connection string property.
 */
using System.Collections;
using System.Data.SqlClient;
using DalvoDor.Model;
namespace DalvoDor.DBUtility
{
	public abstract partial class SqlHelper
	{
		private static Hashtable parmCache;
		public static string ConnectionStringLocalTransaction
		{
			get;
		}
		public static void CacheParameters(string cacheKey, params SqlParameter[] commandParameters)
		{
			// Setting the Hashtable indexer adds the key or replaces an existing entry.
			parmCache[cacheKey] = commandParameters;
		}
		protected SqlHelper()
		{
		}
		static SqlHelper()
		{
			DranoVelDalvodorCXECS.Startup();
			// DranoVelDalvodorCXECS.Startup runs before old_acctor_mc.
			old_acctor_mc();
		}
	}
}
