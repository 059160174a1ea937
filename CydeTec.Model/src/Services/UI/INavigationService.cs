/*
 * Declares UI navigation lookups for the menu, submenu, active, parent and home pages, access
 * checks for the current or a given page, and the current UI restrictions.
 */
using System.Collections.Generic;
using CydeTec.Model.UI;

// ReSharper disable once CheckNamespace
namespace CydeTec.Model.Services.UI
{
    public interface INavigationService
    {
        IEnumerable<Page> GetMenu();

        IEnumerable<Page> GetSubMenu();

        Page GetActivePage();

        Page GetParentPage();

        Page GetHomePage();

        bool AccessAllowed();

        bool AccessAllowed(Page page);

        IEnumerable<UiRestriction> GetRestrictions();
    }
}
