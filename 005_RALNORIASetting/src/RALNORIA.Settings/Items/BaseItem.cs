/*
 * Holds the fields shared by every setting item: label, unit text, position in its form, and
 * group. FullTitle joins group and title, e.g. "Net : Port", or gives the bare title.
 */
namespace RALNORIA.Settings.Items
{
    public abstract class BaseItem
    {
        public string Title { get; set; }

        public virtual string Dimension { get; set; }

        public int ItemIndex { get; set; }

        public int GroupIndex { get; set; }

        public string GroupTitle { get; set; }

        public string FullTitle
        {
            get
            {
                if (string.IsNullOrEmpty(this.GroupTitle))
                {
                    return Title;
                }

                return this.GroupTitle + " : " + Title;
            }
        }
    }
}
