// Stand-in for Visual Studio's template wizard interfaces (Microsoft.VisualStudio.TemplateWizard),
// which are not served: the interface that Visual Studio calls on a template's wizard, and the
// exceptions by which a wizard cancels or backs out of a run. Visual Studio is the host; nothing
// here calls the wizard.
using System;
using System.Collections.Generic;
using EnvDTE;

namespace Microsoft.VisualStudio.TemplateWizard
{
    /// <summary>
    /// How the template is being run.
    /// </summary>
    public enum WizardRunKind
    {
        AsNewItem,
        AsNewProject,
        AsMultiProject
    }

    /// <summary>
    /// The calls Visual Studio makes on a template's wizard while it creates a project or item.
    /// </summary>
    public interface IWizard
    {
        void BeforeOpeningFile(ProjectItem projectItem);

        void ProjectFinishedGenerating(Project project);

        void ProjectItemFinishedGenerating(ProjectItem projectItem);

        void RunFinished();

        void RunStarted(object automationObject, Dictionary<string, string> replacementsDictionary, WizardRunKind runKind, object[] customParams);

        bool ShouldAddProjectItem(string filePath);
    }

    /// <summary>
    /// Thrown by a wizard to cancel the run; the host removes what was created.
    /// </summary>
    public class WizardCancelledException : Exception
    {
        public WizardCancelledException()
        {
        }

        public WizardCancelledException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    /// Thrown by a wizard to go back to the dialog that started the run.
    /// </summary>
    public class WizardBackoutException : Exception
    {
        public WizardBackoutException()
        {
        }

        public WizardBackoutException(string message)
            : base(message)
        {
        }
    }
}
