/*
 * User model that adds a token string to the base Id.
 */
namespace Ralsavik.Core
{
    public class BaseUserModel:BaseModel
    {
       
        public string AzureToken { get; set; }
    }
}
