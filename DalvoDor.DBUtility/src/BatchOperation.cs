/*
 * Constructing an instance immediately runs Operation with the hidden field of selected IDs, a
 * target object and an operation name.
 */
using System.Data.SqlClient;
using DalvoDor.Model;

namespace DalvoDor.DBUtility
{
    public partial class BatchOperation
    {
        public BatchOperation(System.Web.UI.WebControls.HiddenField selectedIds, object target, string operation)
        {
            Operation(selectedIds, target, operation);
        }
        /// <summary>
        /// Runs once per application domain, before the first instance is created.
        /// </summary>
        static BatchOperation()
        {
            DranoVelDalvodorCXECS.Startup();
        }
    }
}
