/*
 * A widget that is read from XML and rendered to a TextWriter. Authorization is applied through a
 * callback over a set of strings. Licensing for its feature and its child widgets is checked
 * through a feature callback.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using CydeTec.Model.Licensing;

namespace CydeTec.Model.Dashboard
{

    public interface IDashboardWidget
    {
        string Title { get; set; }
        string Group { get; set; }
        string Description { get; set; }
        bool IsAuthorized { get; }
        bool IsLicensed { get; set; }

        void ApplyAuthorization(Func<IEnumerable<string>, bool> isAuthorisedVisitor);
        Feature License { get; }

        void Render(System.IO.TextWriter output);
        void ReadXml(XElement document);
        void CheckChildLicenses(Func<Feature, bool> isLicensed);
    }

}
