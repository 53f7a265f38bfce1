using System.Windows.Forms;

namespace UpdatePackage
{
  /// <summary>
  /// Base of the four wizard pages. The UpdateWizardForm calls OnHide and OnShown when it changes
  /// the page and UpdateLanguage when the wizard language changes.
  /// </summary>
  public class BasePageUC : UserControl
  {
    /// <summary>
    /// Called when this page is going to hide.
    /// </summary>
    /// <returns>Is "true" if this page can be hidden otherwise "false".</returns>
    public virtual bool OnHide()
    {
      return true;
    }

    /// <summary>
    /// Called when this page is shown.
    /// </summary>
    /// <returns>Is "true" if this page can be shown otherwise "false".</returns>
    public virtual bool OnShown()
    {
      return true;
    }

    /// <summary>
    /// Is called when the wizard's language has changed.
    /// </summary>
    public virtual void UpdateLanguage()
    {
    }

    /// <summary>
    /// Hands the button state to the wizard form that holds this page.
    /// </summary>
    protected void SetWizardButtons(WizardButtonsInfo wizardButtons)
    {
      ((UpdateWizardForm)ParentForm).SetWizardButtons(wizardButtons);
    }
  }
}
