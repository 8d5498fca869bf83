namespace Ralsavik.Core
{
	/// <summary>
	/// Base private model is used to handle user's private data
	/// </summary>
    public class BasePrivateModel:BaseModel
    {
        
        /// <summary>
        /// Set from the current user when a record is inserted through the collection service.
        /// </summary>
        public string UserId { get; set; }
    }
}
