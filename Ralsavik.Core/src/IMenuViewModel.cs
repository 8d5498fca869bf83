/*
 * Menu contract holding navigation items and a Show method that takes a Type.
 */
using System;
using System.Collections.Generic;

namespace Ralsavik.Core
{
    public interface IMenuViewModel
    {
        void Show(Type type);

        List<NavigationItem> Items { get; }
    }
}
