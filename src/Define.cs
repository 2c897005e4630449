/*
 * Two enums: content categories and the possible results of an update check.
 */
namespace kawagarasu
{
    public enum ContentType
    {
        TextHtml,
		TextXml,
		OtherText,
		Binary,
		Unknown
    }

    public enum CheckResult
    {
        NoUpdated,
        Updated,
        ConnectionError,
        Running
    }
}
