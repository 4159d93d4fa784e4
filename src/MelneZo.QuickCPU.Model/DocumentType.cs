namespace MelneZo.QuickCPU.Model
{
    /// <summary>
    /// File formats a grid or tree can be exported to (lower-case: menu captions are parsed into it).
    /// </summary>
    public enum DocumentType
    {
        pdf,
        html,
        docx,
        xls,
        xlsx,
        csv,
        rtf
    }
}
