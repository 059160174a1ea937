/*
 * Reads navigation pages: a menu filtered by a caller's access predicate, a sub-menu, and the
 * active, parent and home pages.
 */
using CydeTec.Model.UI;
using System;
using System.Collections.Generic;

namespace CydeTec.Model.Data.UI
{
    public interface INavigationRepository : IRepository
    {
        IEnumerable<Page> GetMenu(Func<Page, bool> allowedAccess);
        IEnumerable<Page> GetSubMenu();
        Page GetActivePage();
        Page GetParentPage();
        Page GetHomePage();
    }
}
