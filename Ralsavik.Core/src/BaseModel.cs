/*
 * Shared root for stored models; its string Id drives lookups and the already-stored check on
 * insert.
 */
using Microsoft.WindowsAzure.MobileServices;

namespace Ralsavik.Core
{
	/// <summary>
	/// Base model. 
	/// </summary>
	public class BaseModel
	{
        public virtual string Id { get; set; }
        public BaseModel()
        {
            
        }
	}
}
