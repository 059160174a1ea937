/*
 * Base for dashboard widgets that render themselves to a TextWriter. The constructor sets
 * defaults: an empty role list, a one-by-one layout and a NotInitialized license. ReadXml then
 * overrides these from a settings element wherever it finds non-blank values. ApplyAuthorization
 * checks the collected roles through a caller-supplied callback, so it reflects the roles only
 * after ReadXml has run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using CydeTec.Model.Licensing;

namespace CydeTec.Model.Dashboard
{
    public class DashboardWidgetLayout
    {
        /// <summary>
        /// Both dimensions start at 1, and ReadXml can change only Columns.
        /// </summary>
        public DashboardWidgetLayout() => 
            Columns = Rows = 1;

        public int Columns { get; set; }
        public int Rows { get; set; }
    }

    public abstract class DashboardWidget : IDashboardWidget
    {
        public abstract void Render(TextWriter output);
        protected DashboardWidget()
        {
            Roles = new List<string>();
            Layout = new DashboardWidgetLayout();
            License = Licensing.Feature.NotInitialized;
        }
        
        public string Title { get; set; }
        public string Group { get; set; }
        public string Description { get; set; }
        public bool IsAuthorized { get; private set; }
        public bool IsLicensed { get; set; }
        protected ICollection<string> Roles { get; set; }
        
        public virtual void ApplyAuthorization(Func<IEnumerable<string>, bool> isAuthorisedVisitor)
        {
            // A null callback leaves IsAuthorized unchanged, which is false unless it was set
            // earlier.
            if (isAuthorisedVisitor == null) return;
            IsAuthorized = isAuthorisedVisitor(Roles);
        }

        
        public Licensing.Feature License { get; set; }
        
        protected DashboardWidgetLayout Layout { get; set; }
       
        public virtual void ReadXml(XElement root)
        {
            var title = root.Element("Title");
            if (title != null)
            {
                if (!string.IsNullOrWhiteSpace(title.Value))
                {
                    Title = title.Value;
                }
            }

            var group = root.Element("Group");
            {
                // A missing Group element or name attribute leaves Group as it was.
                var name = group?.Attribute("name");
                if (name != null && !string.IsNullOrWhiteSpace(name.Value))
                {
                    Group = name.Value;
                }
            }
            
            var roles = root.Element("Roles");
            if (roles != null)
            {
                foreach (var role in roles.Elements("Role"))
                {
                    // Roles are appended, so reading the same element twice lists each role twice.
                    Roles.Add(role.Value);
                }
            }

            var license = root.Element("License");
            if (license != null)
            {
                if (!string.IsNullOrWhiteSpace(license.Value))
                {
                    // Enum.Parse is case-sensitive here and throws ArgumentException for a name
                    // that is not a Feature member; it also accepts a numeric string.
                    License = (Licensing.Feature)Enum.Parse(typeof(Licensing.Feature), license.Value);
                }
            }

            var description = root.Element("Description");
            if (description != null)
            {
                if (!string.IsNullOrWhiteSpace(description.Value))
                {
                    Description = description.Value;
                }
            }

            var layout = root.Element("Layout");
            if (layout != null)
            {
                var columns = layout.Attribute("columns");
                if (columns != null && !string.IsNullOrWhiteSpace(columns.Value))
                {
                    // Convert.ToInt32 throws FormatException for a non-numeric columns value.
                    Layout.Columns = Convert.ToInt32(columns.Value);
                }
            }
        }

        public virtual void CheckChildLicenses(Func<Feature, bool> isLicensed)
        {
            // The base ignores the callback and marks the widget licensed.
            IsLicensed = true;
        }
    }    
}
