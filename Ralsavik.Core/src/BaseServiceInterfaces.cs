/*
 * Declares the service contracts for a user and for collections of models: loading, login, saving
 * and state kept in an MvvmCross bundle. The collection service is read-only, while the private
 * collection service can also add, delete and update.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.File;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Ralsavik.Core
{
    public enum OrderEnum
    {
        Ascending,
        Descending,
        None
    }

    public interface IBaseUserService
    {
        string UserId { get; }
        bool IsUserLoaded { get; }
        bool IsSignedIn { get; }
        Task Reload(bool pull, bool wait);

        Task Login(string token);

        Task Logout();

        bool IsPro { get; set; }

        Task SaveUser();

        Type UserType { get; }
        void SaveStateToBundle(IMvxBundle bundle);
        void ReloadFromBundle(IMvxBundle state);

        bool IsRestoring { get; set; }
    }

    /// <summary>
    /// TModel must derive from BaseUserModel and have a public parameterless constructor; this
    /// generic form adds only the typed User.
    /// </summary>
    public interface IBaseUserService<TModel> : IBaseUserService where TModel : BaseUserModel, new()
    {
        TModel User { get; }
    }

    /// <summary>
    /// Constrained to BaseModel and offers no change methods.
    /// </summary>
    public interface IBaseCollectionService<TModel> where TModel : BaseModel
    {
        List<TModel> All { get; }
        TModel Get(string id);
        Task Reload(bool pull);
        TModel Current { get; set; }
    }

    /// <summary>
    /// Every change method has a single-item and a sequence overload, and push defaults to true in
    /// each, as it does in Reload.
    /// </summary>
    public interface IBasePrivateCollectionService<TModel> where TModel : BasePrivateModel
    {
        List<TModel> All { get; }
        TModel Get(string id);

        Task Add(TModel item, bool push = true);
        Task Add(IEnumerable<TModel> items, bool push = true);

        Task Delete(TModel item, bool push = true);
        Task Delete(IEnumerable<TModel> items, bool push = true);

        Task Update(TModel item, bool push = true);
        Task Update(IEnumerable<TModel> items, bool push = true);

        Task Reload(bool pull, bool push = true);

        TModel Current { get; set; }

        void SaveStateToBundle(IMvxBundle bundle);

        void ReloadFromBundle(IMvxBundle state);
    }
}
