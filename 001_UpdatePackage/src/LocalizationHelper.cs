using System.Globalization;

namespace UpdatePackage
{
  /// <summary>
  /// Holds the language of the wizard's texts.
  /// </summary>
  internal static class LocalizationHelper
  {
    /// <summary>
    /// Gets or sets the wizard language.
    /// </summary>
    public static WizardLanguageInfo WizardLanguage { get; set; }

    /// <summary>
    /// Sets German when the UI culture's language is German, else English.
    /// </summary>
    public static void Initialize()
    {
      if("de" == CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
      {
        WizardLanguage = WizardLanguageInfo.German;
      }
      else
      {
        WizardLanguage = WizardLanguageInfo.English;
      }
    }
  }
}
