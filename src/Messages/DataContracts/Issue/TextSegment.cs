namespace Messages.DataContracts.Issue
{
    /// <summary>
    /// A piece of the scanned text, with the kind of place it is; a text read back from a model is
    /// a segment of that text.
    /// </summary>
    public class TextSegment
    {
        public string Text { get; set; }

        public string Type { get; set; }

        public static implicit operator TextSegment(string text) => new TextSegment { Text = text };
    }
}
