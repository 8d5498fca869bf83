/*
 * Adds number and color prompts, each returning an IDisposable, to Acr.UserDialogs' IUserDialogs.
 */
using System;
using Acr.UserDialogs;

namespace Ralsavik.Core
{

    public interface IMuUserDialogs : IUserDialogs
    {
        IDisposable Prompt(NumberConfig config);
        IDisposable Prompt(ColorConfig config);
    }

}
