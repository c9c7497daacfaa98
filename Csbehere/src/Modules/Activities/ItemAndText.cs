namespace Csbehere.Modules.Activities
{
    /// <summary>
    /// An item with the text a list shows for it (the null item too, e.g. "no category").
    /// </summary>
    public class ItemAndText<T, TText>
    {
        public T Item { get; private set; }
        public TText Text { get; private set; }

        public static ItemAndText<T, TText> create(T item, TText text) => new ItemAndText<T, TText> { Item = item, Text = text };

        public override string ToString() => Text?.ToString();
    }
}
