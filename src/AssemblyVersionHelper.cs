/*
 * Builds a one-line banner from the running assembly's name, its four-part version and its company
 * attribute, formatted with the invariant culture so the text does not depend on the user's
 * locale.
 */
using System;
using System.Globalization;
using System.Reflection;

public static class AssemblyVersionHelper
{
    public static string GetVersionBanner()
    {
        var assembly = Assembly.GetExecutingAssembly();
        var version = assembly.GetName().Version;
        var name = assembly.GetName().Name;
        var attributes = assembly.GetCustomAttributes(typeof(AssemblyCompanyAttribute), true);

        // An assembly without a company attribute gets an empty company part.
        var company = attributes.Length != 0 ? ((AssemblyCompanyAttribute)attributes[0]).Company : "";
        
        return string.Format(
            CultureInfo.InvariantCulture,
            "{0} v{1}.{2}.{3}.{4} - {5}",
            name,
            version.Major,
            version.Minor,
            version.Build,
            version.Revision,
            company);
    }
}
