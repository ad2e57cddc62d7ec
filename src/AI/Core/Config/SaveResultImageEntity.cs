namespace AI.Core.Config
{
    /// <summary>
    /// One part of a saved image's file name or folder: its kind (Type), which value (Label), the
    /// text before and after it, and its place (Index).
    /// </summary>
    public class SaveResultImageEntity
    {
        public string Type { get; set; }

        public string Label { get; set; }

        public string PreFlag { get; set; }

        public string AfeFlag { get; set; }

        public int Index { get; set; }
    }
}
