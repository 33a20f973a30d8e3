// Stand-in for Android.Widget (Mono.Android): the widgets the app's screens use. Each holds its state
// (text, checked, adapter, selection, image) and raises its events when the phone acts on it.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context) { }
        string text = "";
        public virtual string Text
        {
            get => text;
            set
            {
                string before = text; text = value ?? "";
                // Raises TextChanged only when the text differs, reporting start 0, the old length
                // and the new length, and never raises AfterTextChanged; Android notifies its
                // watchers, AfterTextChanged included, on every SetText. Setting "ab" over "abc"
                // reports 0, 3, 2.
                if (before != text) TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before.Length, text.Length));
            }
        }
        public string Hint { get; set; }
        public Java.Lang.ICharSequence TextFormatted { get => new Java.Lang.String(Text); set => Text = value?.ToString(); }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        public InputTypes InputType { get; set; }
        public Android.Text.Method.IMovementMethod MovementMethod { get; set; }
        public Android.Text.Method.ITransformationMethod TransformationMethod { get; set; }
        public GravityFlags Gravity { get; set; }
        public Typeface Typeface { get; set; }
        public int Length() => Text.Length;
        /// <summary>
        /// The buffer type is ignored.
        /// </summary>
        public void SetText(string t, BufferType type) => Text = t;
        public void SetTextColor(Color color) { }
        public void SetTextSize(Android.Util.ComplexUnitType unit, float size) { }
        public void SetTypeface(Typeface tf, TypefaceStyle style) { Typeface = tf; }
        public void SetHintTextColor(Color c) { }
        public void SetSingleLine(bool single) { }
        public void SetMaxLines(int n) { }
        public void SetCompoundDrawablesWithIntrinsicBounds(int l, int t, int r, int b) { }
        public void SetError(string error, Drawable icon) => Error = error;
        public string Error { get; set; }
        public enum BufferType { Normal, Spannable, Editable }
        public class EditorActionEventArgs : EventArgs { public bool Handled { get; set; } }
        public override void Apply_Attributes(IDictionary<string, string> a)
        {
            base.Apply_Attributes(a);
            // A value starting with @, a resource reference, is not resolved and leaves the text
            // as it was, where Android resolves it; the text is set without raising TextChanged.
            if (a.TryGetValue("text", out var t) && !t.StartsWith("@")) text = t;
            if (a.TryGetValue("hint", out var h)) Hint = h;
        }
        /// <summary>The phone's type command: the text as the user enters it.</summary>
        public void Type_Text(string t) { Text = t; AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(null)); }
        public override string Describe() => "\"" + Text + "\"" + (string.IsNullOrEmpty(Text) && !string.IsNullOrEmpty(Hint) ? " (hint: " + Hint + ")" : "");
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context) { }
        /// <summary>
        /// No cursor or selection is kept, and no range check is made; Android throws
        /// IndexOutOfBoundsException for an index past the text.
        /// </summary>
        public void SetSelection(int index) { }
        public void SelectAll() { }
    }

    public class AutoCompleteTextView : EditText
    {
        public AutoCompleteTextView(Context context) : base(context) { }
        public IListAdapter Adapter { get; set; }
        public int Threshold { get; set; }
        /// <summary>
        /// Nothing here raises ItemClick or filters the adapter; on Android, picking a suggestion
        /// raises it.
        /// </summary>
        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context) { }
    }

    public class CompoundButton : Button
    {
        public CompoundButton(Context context) : base(context) { }
        bool is_checked;
        public virtual bool Checked
        {
            get => is_checked;
            set { if (is_checked != value) { is_checked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value)); } }
        }
        public void Toggle() => Checked = !Checked;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(bool isChecked) { IsChecked = isChecked; } public bool IsChecked { get; } }
        protected override void On_Tap() => Checked = this is RadioButton || !Checked;
        public override void Apply_Attributes(IDictionary<string, string> a) { base.Apply_Attributes(a); if (a.TryGetValue("checked", out var c)) is_checked = c == "true"; }
        public override string Describe() => (Checked ? "[x] " : "[ ] ") + base.Describe();
    }

    public class CheckBox : CompoundButton { public CheckBox(Context context) : base(context) { } }
    public class Switch : CompoundButton { public Switch(Context context) : base(context) { } }
    public class ToggleButton : CompoundButton { public ToggleButton(Context context) : base(context) { } }
    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context) : base(context) { }
        public override bool Checked
        {
            get => base.Checked;
            set
            {
                if (value && Parent is RadioGroup g)
                    foreach (var other in g.Children.OfType<RadioButton>()) if (other != this) other.Checked = false;
                base.Checked = value;
                if (value && Parent is RadioGroup group) group.Checked_Now(Id);
            }
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context) { }
        public Drawable Drawable { get; set; }
        public void SetImageBitmap(Bitmap bm) => Drawable = bm == null ? null : new BitmapDrawable(bm);
        public void SetImageResource(int resId) => Drawable = new Resource_Image(resId);
        public void SetImageDrawable(Drawable d) => Drawable = d;
        /// <summary>
        /// Decodes the URI's path as a file whatever its scheme; Android opens content URIs through
        /// the content resolver.
        /// </summary>
        public void SetImageURI(Android.Net.Uri uri) => Drawable = uri == null ? null : new BitmapDrawable(BitmapFactory.DecodeFile(uri.Path));
        public void SetScaleType(ScaleType t) { }
        public void SetColorFilter(Color c) { }
        public enum ScaleType { CenterCrop, FitXy, FitCenter, Center }
        public override string Describe() => Drawable == null ? "(no image)" : "(image " + Drawable + ")";
        class Resource_Image : Drawable
        {
            readonly int id;
            public Resource_Image(int id) { this.id = id; }
            public override string ToString() => StandIn.Resources.Name_Of(id) ?? id.ToString();
        }
    }

    public class ImageButton : ImageView { public ImageButton(Context context) : base(context) { } }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context) { }
        public Orientation Orientation { get; set; }
        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            /// <summary>
            /// The weight is dropped.
            /// </summary>
            public LayoutParams(int width, int height, float weight) : base(width, height) { }
            public GravityFlags Gravity { get; set; }
        }
    }
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public class RelativeLayout : ViewGroup { public RelativeLayout(Context context) : base(context) { } public RelativeLayout(Context context, IAttributeSet attrs) : base(context) { } }
    public class FrameLayout : ViewGroup { public FrameLayout(Context context) : base(context) { } }
    public class TableLayout : LinearLayout { public TableLayout(Context context) : base(context) { } }
    public class TableRow : LinearLayout { public TableRow(Context context) : base(context) { } }
    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context) : base(context) { }
        /// <summary>
        /// These scroll calls do nothing.
        /// </summary>
        public void FullScroll(FocusSearchDirection d) { }
        public void ScrollTo(int x, int y) { }
        public void SmoothScrollTo(int x, int y) { }
    }
    public enum FocusSearchDirection { Up = 33, Down = 130 }
    public class HorizontalScrollView : FrameLayout { public HorizontalScrollView(Context context) : base(context) { } }
    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context) : base(context) { }
        public int CheckedRadioButtonId { get; private set; } = -1;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public class CheckedChangeEventArgs : EventArgs { public CheckedChangeEventArgs(int id) { CheckedId = id; } public int CheckedId { get; } }
        internal void Checked_Now(int id) { CheckedRadioButtonId = id; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(id)); }
        /// <summary>
        /// An id that matches no radio button in the group, -1 included, gives a null reference
        /// exception; Android clears the check for -1.
        /// </summary>
        public void Check(int id) => FindViewById<RadioButton>(id).Checked = true;
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        /// <summary>
        /// Progress is not clamped to the range 0 through Max, as it is on Android.
        /// </summary>
        public int Progress { get; set; }
        public int Max { get; set; } = 100;
        public bool Indeterminate { get; set; }
    }
    public class SeekBar : ProgressBar { public SeekBar(Context context) : base(context) { } }
    public class RatingBar : View
    {
        public RatingBar(Context context) : base(context) { }
        public float Rating { get; set; }
        public int NumStars { get; set; } = 5;
        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;
        public class RatingBarChangeEventArgs : EventArgs { public float Rating { get; set; } }
        /// <summary>The user taps the n-th star.</summary>
        public void Rate(int n) { Rating = n; RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs { Rating = n }); }
        public override string Describe() => "rating " + Rating;
    }

    #region Adapters
    public interface IAdapter { int Count { get; } View GetView(int position, View convertView, ViewGroup parent); }
    public interface IListAdapter : IAdapter { }
    public interface ISpinnerAdapter : IAdapter { }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public virtual View GetDropDownView(int position, View convertView, ViewGroup parent) => GetView(position, convertView, parent);
        public virtual bool HasStableIds => false;
        public virtual bool IsEmpty => Count == 0;
        public virtual int ViewTypeCount => 1;
        public virtual int GetItemViewType(int position) => 0;
        public virtual bool IsEnabled(int position) => true;
        public virtual bool AreAllItemsEnabled() => true;
        public event EventHandler Data_Changed;
        public void NotifyDataSetChanged() => Data_Changed?.Invoke(this, EventArgs.Empty);
        public void NotifyDataSetInvalidated() => Data_Changed?.Invoke(this, EventArgs.Empty);
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => this[position] as Java.Lang.Object;
    }

    public class ArrayAdapter : BaseAdapter
    {
        protected readonly Context context;
        protected readonly int resource;
        protected readonly List<object> items;
        int text_id;
        public ArrayAdapter(Context context, int resource, System.Collections.IEnumerable objects) : this(context, resource, 0, objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, System.Collections.IEnumerable objects)
        {
            this.context = context; this.resource = resource; text_id = textViewResourceId;
            items = objects == null ? new List<object>() : objects.Cast<object>().ToList();
        }
        public override int Count => items.Count;
        public override Java.Lang.Object GetItem(int position) => items[position] as Java.Lang.Object ?? (Java.Lang.Object)items[position]?.ToString();
        public override long GetItemId(int position) => position;
        /// <summary>
        /// Ignored, so drop-down rows use the main row resource.
        /// </summary>
        public void SetDropDownViewResource(int resource) { }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView ?? LayoutInflater.From(context).Inflate(resource, parent, false);
            // With no text view id, the first TextView at or under the row gets the text; Android
            // requires the row itself to be a TextView and throws IllegalStateException otherwise.
            var tv = text_id != 0 ? view.FindViewById<TextView>(text_id) : view as TextView ?? view.All().OfType<TextView>().FirstOrDefault();
            if (tv != null) tv.Text = items[position]?.ToString();
            return view;
        }
    }

    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int resource, IList<T> objects) : base(context, resource, objects) { }
        public ArrayAdapter(Context context, int resource, T[] objects) : base(context, resource, objects) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList<T> objects) : base(context, resource, textViewResourceId, objects) { }
        public new T GetItem(int position) => (T)items[position];
    }
    #endregion

    #region Lists and spinners
    public abstract class AdapterView : ViewGroup
    {
        protected AdapterView(Context context) : base(context) { }
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; } public View View { get; } public int Position { get; } public long Id { get; }
        }
        public class ItemLongClickEventArgs : ItemClickEventArgs
        {
            public ItemLongClickEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
            public bool Handled { get; set; } = true;
        }
        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id) { }
        }
        public class NothingSelectedEventArgs : EventArgs { }
        public interface IOnItemClickListener { void OnItemClick(AdapterView parent, View view, int position, long id); }
        public abstract IAdapter Raw_Adapter { get; }
        public int Count => Raw_Adapter?.Count ?? 0;
        public virtual Java.Lang.Object GetItemAtPosition(int position) => (Raw_Adapter as BaseAdapter)?.GetItem(position);
        /// <summary>The rows as the adapter draws them.</summary>
        public List<View> Rows() => Enumerable.Range(0, Count).Select(i => Raw_Adapter.GetView(i, null, this)).ToList();
        public abstract void Pick(int position);
    }

    public class AdapterView<T> : AdapterView where T : class, IAdapter
    {
        public AdapterView(Context context) : base(context) { }
        T adapter;
        public virtual T Adapter { get => adapter; set { adapter = value; Adapter_Set(); } }
        protected virtual void Adapter_Set() { }
        public override IAdapter Raw_Adapter => adapter;
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;
        IOnItemClickListener click_listener;
        public IOnItemClickListener OnItemClickListener { get => click_listener; set => click_listener = value; }
        public override void Pick(int position)
        {
            var row = Raw_Adapter.GetView(position, null, this);
            // The row id passed is the position, not the adapter's GetItemId.
            ItemClick?.Invoke(this, new ItemClickEventArgs(this, row, position, position));
            click_listener?.OnItemClick(this, row, position, position);
        }
        public bool Pick_Long(int position)
        {
            ItemLongClick?.Invoke(this, new ItemLongClickEventArgs(this, Raw_Adapter.GetView(position, null, this), position, position));
            return ItemLongClick != null;
        }
    }

    public class AbsListView : AdapterView<IListAdapter>
    {
        public AbsListView(Context context) : base(context) { }
        public event EventHandler<ScrollEventArgs> Scroll;
        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;
        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int first, int visible, int total) { View = view; FirstVisibleItem = first; VisibleItemCount = visible; TotalItemCount = total; }
            public AbsListView View { get; } public int FirstVisibleItem { get; } public int VisibleItemCount { get; } public int TotalItemCount { get; }
        }
        public class ScrollStateChangedEventArgs : EventArgs { public ScrollState ScrollState { get; set; } }
        public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }
        public bool TextFilterEnabled { get; set; }
        public ChoiceMode ChoiceMode { get; set; }
        public bool FastScrollEnabled { get; set; }
        public bool SmoothScrollbarEnabled { get; set; }
        /// <summary>
        /// Always 0; SetSelection, smooth scrolling and InvalidateViews below do nothing.
        /// </summary>
        public int FirstVisiblePosition => 0;
        /// <summary>The phone scrolls the list to its end.</summary>
        public void Scroll_To_End() => Scroll?.Invoke(this, new ScrollEventArgs(this, Math.Max(0, Count - 10), Math.Min(10, Count), Count));
        public virtual void SetSelection(int position) { }
        public void SmoothScrollToPosition(int position) { }
        public void InvalidateViews() { }
    }
    public enum ChoiceMode { None = 0, Single = 1, Multiple = 2 }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context) { }
        public int DividerHeight { get; set; }
        public void AddHeaderView(View v) { }
        public void AddFooterView(View v) { }
        /// <summary>
        /// Headers, footers and checked rows are not kept.
        /// </summary>
        public void SetItemChecked(int position, bool value) { }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public int NumColumns { get; set; }
        public void SetNumColumns(int n) => NumColumns = n;
    }

    public class ExpandableListView : ListView { public ExpandableListView(Context context) : base(context) { } }

    public class Spinner : AdapterView<ISpinnerAdapter>
    {
        public Spinner(Context context) : base(context) { }
        public Spinner(Context context, IAttributeSet attrs) : base(context) { }
        int selected = -1;
        public int SelectedItemPosition => selected;
        /// <summary>
        /// This is the position, not the adapter's item id.
        /// </summary>
        public long SelectedItemId => selected;
        public Java.Lang.Object SelectedItem => selected >= 0 && selected < Count ? GetItemAtPosition(selected) : null;
        public View SelectedView => selected >= 0 && selected < Count ? Raw_Adapter.GetView(selected, null, this) : null;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        /// <summary>
        /// Nothing here raises NothingSelected.
        /// </summary>
        public event EventHandler<NothingSelectedEventArgs> NothingSelected;
        public string Prompt { get; set; }

        /// <summary>As on Android, a new adapter selects its first row, and the listener hears of it once the screen is laid out.</summary>
        protected override void Adapter_Set()
        {
            selected = Count > 0 ? 0 : -1;
            if (selected == 0) StandIn.Phone.Post(() => { if (selected >= 0) Fire(selected); });
        }
        public void SetSelection(int position) => SetSelection(position, false);
        public void SetSelection(int position, bool animate)
        {
            if (position < 0 || position >= Count || position == selected) return;
            selected = position;
            StandIn.Phone.Post(() => { if (selected == position) Fire(position); });
        }
        public override void Pick(int position)
        {
            if (position < 0 || position >= Count) throw new ArgumentOutOfRangeException(nameof(position), "the spinner has " + Count + " rows");
            bool changed = selected != position;
            selected = position;
            if (changed) Fire(position);
        }
        void Fire(int position) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, SelectedView, position, position));
        public override string Describe()
        {
            var v = SelectedView;
            string text = v == null ? "" : v as TextView != null ? ((TextView)v).Text : string.Join(" ", v.All().OfType<TextView>().Select(t => t.Text));
            return "[" + selected + "/" + Count + "] \"" + text + "\"";
        }
    }
    #endregion

    public class SearchView : LinearLayout
    {
        public SearchView(Context context) : base(context) { }
        public SearchView(Context context, IAttributeSet attrs) : base(context) { }
        public string Query { get; private set; } = "";
        public string QueryHint { get; set; }
        public bool Iconified { get; set; }
        public bool Iconifiable { get; set; }
        public event EventHandler<QueryTextChangeEventArgs> QueryTextChange;
        public event EventHandler<QueryTextSubmitEventArgs> QueryTextSubmit;
        public event EventHandler<CloseEventArgs> Close;
        public class QueryTextChangeEventArgs : EventArgs { public QueryTextChangeEventArgs(bool handled, string newText) { Handled = handled; NewText = newText; } public bool Handled { get; set; } public string NewText { get; } }
        public class QueryTextSubmitEventArgs : EventArgs { public QueryTextSubmitEventArgs(bool handled, string query) { Handled = handled; Query = query; } public bool Handled { get; set; } public string Query { get; } }
        public class CloseEventArgs : EventArgs { public bool Handled { get; set; } }
        public void SetQuery(string query, bool submit)
        {
            Query = query ?? "";
            QueryTextChange?.Invoke(this, new QueryTextChangeEventArgs(false, Query));
            if (submit) QueryTextSubmit?.Invoke(this, new QueryTextSubmitEventArgs(false, Query));
        }
        public void SetQueryHint(string hint) => QueryHint = hint;
        public void SetIconifiedByDefault(bool v) { }
        public void ClearFocus_() { }
        public override string Describe() => "\"" + Query + "\"" + (Query == "" && QueryHint != null ? " (hint: " + QueryHint + ")" : "");
    }

    public class DatePicker : FrameLayout
    {
        public DatePicker(Context context) : base(context) { }
        public int Year { get; private set; }
        public int Month { get; private set; }
        public int DayOfMonth { get; private set; }
        public long MinDate { get; set; }
        public long MaxDate { get; set; }
        /// <summary>
        /// Year, month and day start at zero rather than at today's date as on Android, and MinDate
        /// and MaxDate are not enforced; Month is zero-based, so the DateTime getter adds one and
        /// the setter subtracts one.
        /// </summary>
        public void UpdateDate(int year, int month, int dayOfMonth) { Year = year; Month = month; DayOfMonth = dayOfMonth; }
        public DateTime DateTime { get => new DateTime(Year, Month + 1, DayOfMonth); set => UpdateDate(value.Year, value.Month - 1, value.Day); }
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { }
        public int Hour { get; set; }
        public int Minute { get; set; }
    }

    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        readonly Context context;
        string text;
        public Toast(Context context) { this.context = context; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(context) { text = text, Duration = duration };
        /// <summary>
        /// The toast shows the resource's name, where Android shows the text of the string
        /// resource.
        /// </summary>
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context) { text = StandIn.Resources.Name_Of(resId), Duration = duration };
        public ToastLength Duration { get; set; }
        public View View { get; set; }
        /// <summary>
        /// Gravity, duration and Cancel have no effect, and Show prints at once.
        /// </summary>
        public void SetGravity(GravityFlags gravity, int x, int y) { }
        public void SetText(string s) => text = s;
        /// <summary>A toast is printed: its text, or the texts of its view.</summary>
        public void Show()
        {
            string shown = text ?? string.Join(" | ", View?.All().OfType<TextView>().Select(t => t.Text).Where(t => t != "") ?? Enumerable.Empty<string>());
            StandIn.Phone.Print("toast: " + shown);
        }
        public void Cancel() { }
    }

    public class PopupWindow : Java.Lang.Object { }
}
