/*
 * The languages with a text table; Lang matches their names against the LanguageType resource.
 */
namespace Belsaro
{
    public enum LanguageType
    {
        CN,
        EN,
        KOR,
    }
}
