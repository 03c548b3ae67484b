// Stand-in for the maker's web project wizard base library (WebProjectWizardBase), which cannot be
// had: the enums part 010 uses, with only the members it names. Where 010 names one member under two
// spellings, the second is the same value under the other name.
namespace WebProjectWizardBase
{
    public enum ProjectVSVersion
    {
        VisualStudio2010,
        VisualStudio2012,
        VisualStudio2013,
        VisualStudio2015,
        VisualStudio2017,
        VisualStudio2019,
        VS2012 = VisualStudio2012,
        VS2013 = VisualStudio2013,
        VS2015 = VisualStudio2015,
        VS2017 = VisualStudio2017,
    }

    public enum ProjectFrameworkVersions
    {
        net20,
        net35,
        net40,
        net45,
        net451,
        net46,
        Net45 = net45,
    }

    public enum MVCProjectLanguage
    {
        CSharp,
        VBNET,
        Csharp = CSharp,
    }

    public enum MVCProjectVersions
    {
        MVC3,
        MVC4,
        MVC5,
    }

    public enum MVCProjectViewEngine
    {
        Razor,
        Aspx,
    }

    public enum ASPNETCoreVersion
    {
        NETCore10,
        NETCore11,
        NETCore20,
    }

    public enum ASPNETCoreProjectType
    {
        NETCore,
        NETFramework,
    }

    public enum ASPProjectTemplate
    {
        WebApplication,
        Web,
        EmptyWebForms,
    }

    public enum PlatFormName
    {
        ASPNETCore,
        ASPNETMVC,
    }

    public enum MessageBoxButtonType
    {
        YesNo_Yes,
        YesNo_No,
    }
}

namespace WizardBase
{
    /// <summary>
    /// The kind of list a missing-items prompt shows; the values are the numbers its callers pass.
    /// </summary>
    public enum MessageId
    {
        NuGet = 1,
        Script = 2,
        Assemblies = 3,
    }
}
