/*
 * Draws one person's day as stacked rows of colored bars, using lightweight DrawingVisual children
 * instead of controls, and routes mouse input to those bars by hit testing. Each DataContext
 * change runs Render. Render packs the presences into non-overlapping rows with StackPresences,
 * draws shift bands on a background visual, and gives every presence its own visual. That visual
 * is recorded in _visualDctxMap for this host and in the static _dctxVisualMap, which is shared by
 * every host. Mouse moves show a popup and dim every visual of the hovered presence. A right-click
 * picks a context menu depending on whether the background or a bar was hit. Brushes and pens come
 * from ColorsCache, which is filled on the first render.
 */
using JalnoTro;
using MilaLio;
using MilaLio.Data;
using MilaLio.Utils;
using Csbehere.Data.Other;
using Csbehere;
using Csbehere.Modules.MonthOverview;
using System.Windows;
using Lantavex.UI.Generic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Collections;
using System.Collections.Concurrent;

using Window = System.Windows.Window;

namespace Csbehere.Modules.MonthOverview
{
    class PersonDayVisualHost : FrameworkElement, INotifyPropertyChanged
    {
        const double BorderWidth = 3;
        const double GridSnapOffset = 1;
        /// <summary>
        /// Vertical gap per row. Half of it sits above each bar, and the bar height is the row
        /// height minus the whole gap, so a 24 px row gives a 20 px bar starting 2 px down.
        /// </summary>
        const double rowMargin = 4;

        public event PropertyChangedEventHandler PropertyChanged;
        protected void RaisePropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        RelayCommand<object> _addPresence;
        /// <summary>
        /// Created on first access. The command parameter is ignored and the click is handled by
        /// NewItem_Click.
        /// </summary>
        public RelayCommand<object> AddPresence => _addPresence ?? (_addPresence = new RelayCommand<object>(o => NewItem_Click()));

        readonly static SolidColorBrush roundingBrush = Brushes.Black;
        readonly static SolidColorBrush fontBrush = Brushes.Black;
        /// <summary>
        /// Static and weakly keyed. Visuals drawn by different hosts for the same PersonPresence
        /// can be found and dimmed together, and an entry does not keep its PersonPresence alive.
        /// </summary>
        static ConditionalWeakTable<PersonPresence, List<DrawingVisual>> _dctxVisualMap = new ConditionalWeakTable<PersonPresence, List<DrawingVisual>>();
        /// <summary>
        /// Each presence visual of this host mapped to the day presence it draws. It is rebuilt by
        /// every Render, and the background visual is never a key.
        /// </summary>
        Dictionary<DrawingVisual, PersonDayPresence> _visualDctxMap;

        Brush NoActivityBrush_Regular = Brushes.Transparent;
        /// <summary>
        /// Used for pauses that have no activity: semi-transparent white over the bar.
        /// </summary>
        Brush NoActivityBrush_Pause = new SolidColorBrush(Color.FromArgb(192, 255, 255, 255));
        /// <summary>
        /// Used for a zero-length presence with neither activity nor area.
        /// </summary>
        Brush LeaveLeftBrush = Brushes.Black;

        /// <summary>
        /// Aliased edges and device-pixel snapping keep the 1-pixel lines and offsets used by
        /// Render crisp.
        /// </summary>
        public PersonDayVisualHost()
        {
            SnapsToDevicePixels = true;
            RenderOptions.SetEdgeMode(this, EdgeMode.Aliased);

            children = new VisualCollection(this);
            DataContextChanged += PersonDayVisualHost_DataContextChanged;
            MouseMove += PersonDayVisualHost_MouseMove;
            // Leaving the control undims the visuals and hides the popup, because MouseMove only
            // fires while the pointer is inside.
            MouseLeave += (s, e) => { ResetOpacity(); PresencePopup.IsOpen = false; };
            MouseRightButtonUp += PersonDayVisualHost_MouseRightButtonUp;

            // Taken from application resources, so every host shares one popup. The hosts take
            // turns setting its DataContext and placement.
            PresencePopup = (Popup)Application.Current.Resources["ActivityPopup"];
            PresencePopup.DataContext = null;
        }
        /// <summary>
        /// Turns the stored click X into a fraction of the width: a right-click at 150 px on a 600
        /// px host passes 0.25. Nothing happens unless the DataContext is a PersonDayVM.
        /// </summary>
        void NewItem_Click()
        {
            PersonDayVM pdVm = DataContext as PersonDayVM;
            if (pdVm != null)
                pdVm.ShowInsertDialog(_menuOpenLocationX / ActualWidth);
        }
        double _menuOpenLocationX;
        void PersonDayVisualHost_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The X is stored before hit testing so it is ready when a menu item is chosen.
            _menuOpenLocationX = Mouse.GetPosition(this).X;
            VisualTreeHelper.HitTest(this, null, contextMenuHit, new PointHitTestParameters(e.GetPosition(this)));
        }
        DrawingVisual backgroundVisual;
        /// <summary>
        /// Everything is undimmed first, and then only the presence under the pointer is dimmed
        /// again, so the dimming follows the pointer.
        /// </summary>
        private void PersonDayVisualHost_MouseMove(object sender, MouseEventArgs e)
        {
            ResetOpacity();
            VisualTreeHelper.HitTest(this, null, activityHit, new PointHitTestParameters(e.GetPosition(this)));
        }

        void PersonDayVisualHost_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Rows are 24 px high, and Render sets Height to 24 times the number of rows.
            Render(new Size(Width, 24));
        }

        /// <summary>
        /// Only the topmost visual under the point is handled, because the callback returns Stop.
        /// The background covers the whole area, so a click over empty space lands on it and gets
        /// the day menu. A hit on anything other than a DrawingVisual opens no menu.
        /// </summary>
        HitTestResultBehavior contextMenuHit(HitTestResult result)
        {
            DrawingVisual visual = result.VisualHit as DrawingVisual;
            if (visual != null)
            {
                if (visual == backgroundVisual)//Event happened outside our presence
                {
                    //Context menu over an empty day
                    ContextMenu = (ContextMenu)Application.Current.Resources["PersonDayContextMenu"];

                    ContextMenu.DataContext = DataContext;
                    // Tag points the shared menu at this host, so its commands can reach the host
                    // that opened it.
                    ContextMenu.Tag = this;
                    ContextMenu.IsOpen = true;
                }
                else
                {
                    //Context menu with a presence actions
                    ContextMenu = (ContextMenu)Application.Current.Resources["ActivityContextMenu"];

                    // The menu's DataContext becomes the day presence drawn by the clicked bar.
                    ContextMenu.DataContext = _visualDctxMap[visual];
                    ContextMenu.Tag = this;
                    ContextMenu.IsOpen = true;
                }
            }
            return HitTestResultBehavior.Stop;
        }
        /// <summary>
        /// Shows the shared popup for the bar under the pointer, offset 10 px right and 20 px down
        /// from the mouse. Over the background it hides the popup.
        /// </summary>
        HitTestResultBehavior activityHit(HitTestResult result)
        {
            DrawingVisual visual = result.VisualHit as DrawingVisual;
            if (visual != null)
            {
                if (visual != backgroundVisual)
                {
                    PresencePopup.DataContext = _visualDctxMap[visual];
                    PresencePopup.PlacementTarget = this;
                    PresencePopup.Placement = PlacementMode.MousePoint;
                    PresencePopup.HorizontalOffset = 10;
                    PresencePopup.VerticalOffset = 20;
                    PresencePopup.IsOpen = true;

                    List<DrawingVisual> presenceVisuals;
                    // Dims every visual of the same PersonPresence, including ones drawn by other
                    // hosts.
                    if (_dctxVisualMap.TryGetValue(_visualDctxMap[visual].PersonPresence, out presenceVisuals))
                        foreach (DrawingVisual v in presenceVisuals)
                            v.Opacity = 0.4;
                }
                else
                    PresencePopup.IsOpen = false;
            }

            return HitTestResultBehavior.Stop;
        }
        /// <summary>
        /// Walks only this host's children. For each one that is dimmed, it also restores every
        /// visual of that presence, including those in other hosts. The background is never dimmed,
        /// so the map lookup only ever sees presence visuals.
        /// </summary>
        void ResetOpacity()
        {
            foreach (DrawingVisual v in children)
            {
                if (v.Opacity != 1)
                {
                    v.Opacity = 1;

                    List<DrawingVisual> presenceVisuals;
                    if (_dctxVisualMap.TryGetValue(_visualDctxMap[v].PersonPresence, out presenceVisuals))
                        foreach (DrawingVisual pv in presenceVisuals)
                            pv.Opacity = 1;
                }

            }
        }
        /// <summary>
        /// First-fit packing: each presence goes into the first row where it overlaps nothing,
        /// otherwise into a new row. Passes are placed before holidays, so input order decides the
        /// layout. Example: A 8–12, B 10–14, C 13–15 gives row 0 with A and C and row 1 with B.
        /// With no presences the result is empty.
        /// </summary>
        List<List<PersonDayPresence>> StackPresences(PersonDayVM pd)
        {
            List<List<PersonDayPresence>> stackedPresences = new List<List<PersonDayPresence>>();
            foreach (PersonDayPassPresence presence in pd.Presence)
            {
                int i = 0;
                for (; i < stackedPresences.Count; i++)
                    if (!Enumerable.Any<PersonDayPresence>((IEnumerable<PersonDayPresence>)stackedPresences[i],p => p.PersonPresence.Interval.IsIntersecting(presence.PersonPresence.Interval)))
                        break;

                if (i < stackedPresences.Count)
                    stackedPresences[i].Add(presence);
                else
                    stackedPresences.Add(new List<PersonDayPresence>() { presence });
            }
            foreach (PersonDayBlockPresence presence in pd.Holidays)
            {
                int i = 0;
                for (; i < stackedPresences.Count; i++)
                    if (!Enumerable.Any<PersonDayPresence>((IEnumerable<PersonDayPresence>)stackedPresences[i], p => p.PersonPresence.Interval.IsIntersecting(presence.PersonPresence.Interval)))
                        break;

                if (i < stackedPresences.Count)
                    stackedPresences[i].Add(presence);
                else
                    stackedPresences.Add(new List<PersonDayPresence>() { presence });
            }

            return stackedPresences;
        }

        /// <summary>
        /// Static cache shared by every host. Its dictionaries only exist after ReloadCache, which
        /// is why Render checks IsValid first. Every brush and pen is frozen so one instance can be
        /// drawn by all hosts.
        /// </summary>
        static class ColorsCache
        {
            public static Brush ShiftOutterBrush { get; private set; }
            public static Brush ShiftInnerBrush { get; private set; }

            static Dictionary<int, SolidColorBrush> ActivityBrushes;
            static Dictionary<int, Pen[]> AreaPens;

            /// <summary>
            /// Pens are cached per color value, so areas with the same color share them.
            /// BitConverter uses machine byte order: on little-endian machines c[3] is the top
            /// byte, used as alpha. Each pen halves the alpha of the previous one, so alpha 255
            /// gives 255, 127 and 63.
            /// </summary>
            public static Pen[] GetPens(area area)
            {
                Pen[] result;
                if (AreaPens.TryGetValue(area.color, out result))
                    return result;

                byte[] c = BitConverter.GetBytes(area.color);
                result = new Pen[3];
                for (int i = 0; i < 3; i++)
                {
                    Pen p = new Pen(new SolidColorBrush(Color.FromArgb((byte)((float)c[3] / Math.Pow(2, i)),c[2], c[1], c[0])), 1);
                    p.Freeze();
                    result[i] = p;
                }
                AreaPens[area.color] = result;
                return result;
            }

            /// <summary>
            /// Brushes are cached per activity color, using the same byte-to-ARGB mapping as the
            /// pens.
            /// </summary>
            public static SolidColorBrush GetBrush(activity activity)
            {
                SolidColorBrush result;
                if (ActivityBrushes.TryGetValue(activity.color, out result))
                    return result;
                var newBrush = IntColorToBrush(activity.color);
                ActivityBrushes[activity.color] = newBrush;
                return newBrush;
            }
            static SolidColorBrush IntColorToBrush(int color)
            {
                byte[] rgb = BitConverter.GetBytes(color);
                var newBrush = new SolidColorBrush(Color.FromArgb(rgb[3], rgb[2], rgb[1], rgb[0]));
                newBrush.Freeze();
                return newBrush;
            }

            /// <summary>
            /// Replaces both dictionaries, which drops everything cached before, and rebuilds the
            /// two translucent shift brushes at alpha 143.
            /// </summary>
            public static void ReloadCache()
            {
                ActivityBrushes = new Dictionary<int, SolidColorBrush>();
                AreaPens = new Dictionary<int, Pen[]>();
                ShiftOutterBrush = new SolidColorBrush(Color.FromArgb(143, 255, 255, 63));
                ShiftOutterBrush.Freeze();
                ShiftInnerBrush = new SolidColorBrush(Color.FromArgb(143, 207, 255, 207));
                ShiftInnerBrush.Freeze();

                IsValid = true;
            }
            /// <summary>
            /// Only ReloadCache sets this, to true. Nothing here sets it back.
            /// </summary>
            public static bool IsValid = false;
        }
        private void Render(Size? rowDim = null)
        {
            // Removes this host's old visuals from the shared lists before clearing them.
            // Otherwise the lists would keep growing, and dimming from other hosts would keep
            // reaching discarded visuals.
            if (_visualDctxMap != null)
                foreach (var kv in _visualDctxMap)
                {
                    List<DrawingVisual> oldVisuals;
                    if (_dctxVisualMap.TryGetValue(kv.Value.PersonPresence, out oldVisuals))
                        oldVisuals.Remove(kv.Key);
                }
            children.Clear();
            _visualDctxMap = new Dictionary<DrawingVisual, PersonDayPresence>();

            PersonDayVM pd = DataContext as PersonDayVM;
            // Without a PersonDayVM the host stays empty, with no background, so hit tests find
            // nothing.
            if (pd == null)
                return;

            if (!ColorsCache.IsValid)
                ColorsCache.ReloadCache();

            var rowStackedPresences = StackPresences(pd);

            Size rd;

            // A given row size grows Height to rows times row height, with at least one row: 3
            // rows of 24 px give 72. Without one, the existing Height is split among the rows.
            if (rowDim != null)
            {
                rd = rowDim.Value;
                Height = rd.Height * Math.Max(1, rowStackedPresences.Count);
            }
            else
                rd = new Size(Width, Height / rowStackedPresences.Count);

            DateTime dayStart = pd.Day.From;
            // X positions map time linearly onto the row width. With a 86400 s day and a 480 px
            // width, 06:00 lands at 21600 / 86400 × 480 = 120 px.
            double dayLength = pd.Day.Length.TotalSeconds;

            double actualHeight = rd.Height - rowMargin;
            // Added first, so it is drawn underneath and hit testing reaches the bars before it.
            backgroundVisual = new DrawingVisual();
            children.Add(backgroundVisual);

            using (DrawingContext dc = backgroundVisual.RenderOpen())
            {
                Rect r = new Rect(0, 0, Width, Height);
                // The transparent fill makes empty parts of the day hit-testable.
                dc.DrawRectangle(Brushes.Transparent, null, r);

                if (pd.ShiftTime.IsNullOrEmpty() == false)
                {
                    // The clip keeps shift intervals that reach past the day inside the control.
                    dc.PushClip(new RectangleGeometry(r));
                    foreach (Interval i in pd.ShiftTime)
                    {
                        double from = (i.From - dayStart).TotalSeconds / dayLength * rd.Width;
                        // The right edge goes one pixel past the end time, the same as the
                        // presence bars.
                        double to = (i.To - dayStart).TotalSeconds / dayLength * rd.Width + 1;
                        dc.DrawRectangle(ColorsCache.ShiftOutterBrush, null, new Rect(from, 0, to - from, Height));
                    }
                    // Inner shifts are only drawn when there are outer shifts. Empty or inverted
                    // intervals are skipped.
                    foreach (Interval i in pd.InnerShiftTime)
                    {
                        if (i.To > i.From)
                        {
                            double from = (i.From - dayStart).TotalSeconds / dayLength * rd.Width;
                            double to = (i.To - dayStart).TotalSeconds / dayLength * rd.Width + 1;
                            dc.DrawRectangle(ColorsCache.ShiftInnerBrush, null, new Rect(from, 0, to - from, Height));
                        }
                    }

                    dc.Pop();
                }
            }

            for (int rowNumber = 0; rowNumber < rowStackedPresences.Count; rowNumber++)
            {
                // Rows are stacked top-down, and each bar starts half the margin below its row
                // top.
                double posY = rowNumber * rd.Height + rowMargin / 2;
                foreach (PersonDayPresence presence in rowStackedPresences[rowNumber])
                {
                    // A negative interval gets no visual at all, so it cannot be hovered or
                    // clicked.
                    if (presence.IntervalInDay.IsNegative)
                        continue;

                    DrawingVisual visual = new DrawingVisual();
                    children.Add(visual);

                    // Registered in both maps before drawing, so even the early-exit leave marker
                    // below can be hovered.
                    _visualDctxMap[visual] = presence;

                    List<DrawingVisual> presenceVisuals;
                    if (!_dctxVisualMap.TryGetValue(presence.PersonPresence, out presenceVisuals))
                    {
                        presenceVisuals = new List<DrawingVisual>();
                        _dctxVisualMap.Add(presence.PersonPresence, presenceVisuals);
                    }
                    presenceVisuals.Add(visual);


                    using (DrawingContext dc = visual.RenderOpen())
                    {
                        double PosX_1 = (presence.IntervalInDay.From - dayStart).TotalSeconds / dayLength * rd.Width;
                        double PosX_2 = (presence.IntervalInDay.To - dayStart).TotalSeconds / dayLength * rd.Width + 1;

                        // Pixels of the bar covered by rounding at each end; 0 when the rounding
                        // does not reach into the bar. A start rounding 900 s long on a 86400 s,
                        // 480 px day gives 5 px. Each block is drawn only when it is wider than
                        // half a pixel.
                        double RoundLength_Start = presence.PersonPresence.StartRounding.To > presence.IntervalInDay.From ? (presence.PersonPresence.StartRounding.To - presence.IntervalInDay.From).TotalSeconds / dayLength * rd.Width : 0;
                        double RoundLength_End = presence.PersonPresence.EndRounding.From < presence.IntervalInDay.To ? (presence.IntervalInDay.To - presence.PersonPresence.EndRounding.From).TotalSeconds / dayLength * rd.Width : 0;

                        Rect renderRect = new Rect(PosX_1, posY, PosX_2 - PosX_1, actualHeight);

                        // A zero-length presence with no activity and no area is drawn as a black
                        // 1 px sliver, from the +1 above, with no text.
                        if (presence.IntervalInDay.Length.Ticks == 0 && presence.PersonPresence.Activity == null && presence.PersonPresence.Area==null)
                        {
                            dc.DrawRectangle(LeaveLeftBrush, null, renderRect);
                            
                            continue;
                        }



                        // A presence without an activity gets a transparent fill, which leaves the
                        // shift bands visible.
                        Brush brush = presence.PersonPresence.Activity != null ? ColorsCache.GetBrush(presence.PersonPresence.Activity) : NoActivityBrush_Regular;
                        dc.DrawRectangle(brush, null, renderRect);

                        if (RoundLength_Start > 0.5)
                            dc.DrawRectangle(roundingBrush, null, new Rect(PosX_1, posY, RoundLength_Start, actualHeight));
                        if (RoundLength_End > 0.5)
                            dc.DrawRectangle(roundingBrush, null, new Rect(PosX_2 - RoundLength_End, posY, RoundLength_End, actualHeight));

                        if (presence is PersonDayPassPresence)
                        {
                            // Only pass presences draw pauses, each clipped to the day.
                            foreach (simplefromtoactivity pp in presence.PersonPresence.Pauses.Where(pp => pp.IsIntersecting(presence.Day)))
                            {
                                Brush cBrush = pp.Activity != null ? ColorsCache.GetBrush(pp.Activity) : NoActivityBrush_Pause;

                                Interval intervalPause = pp.Intersect(presence.Day);

                                double PauseX1 = (intervalPause.From - dayStart).TotalSeconds / dayLength * rd.Width;
                                double PauseX2 = (intervalPause.To - dayStart).TotalSeconds / dayLength * rd.Width;
                                // The end-rounding block starts at PosX_2 − RoundLength_End, which
                                // carries the bar's extra pixel. Adding the same pixel here makes
                                // a pause that ends where rounding begins meet that block exactly.
                                if (intervalPause.To == presence.PersonPresence.EndRounding.From)
                                    PauseX2 += 1;

                                dc.DrawRectangle(cBrush, null, new Rect(PauseX1, posY, PauseX2 - PauseX1, actualHeight));
                            }
                        }

                        //For the text on presence
                        dc.PushClip(new RectangleGeometry(renderRect));
                        // The label is clipped to the bar, so narrow bars show only part of it.
                        FormattedText text = new FormattedText(presence.PersonPresence.DecoratedType, CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Verdana"), 15, fontBrush);
                        Point textLoc = new Point((PosX_1 + PosX_2) / 2, posY - 0.5 + (actualHeight - text.Height) / 2);

                        double noteWidth = 0;

                        // A note adds a Wingdings "+" right after the label. The pair is shifted
                        // left by half their combined width so both stay centered on the bar.
                        if (!string.IsNullOrEmpty(presence.PersonPresence.Note))
                        {
                            FormattedText noteFt = new FormattedText("+", CultureInfo.GetCultureInfo("en-us"), FlowDirection.LeftToRight, new Typeface("Wingdings"), 16, fontBrush);
                            noteWidth = noteFt.Width;
                            dc.DrawText(noteFt, new Point(textLoc.X + text.Width / 2 - noteWidth / 2, posY + 0.5 + (actualHeight - noteFt.Height) / 2));
                        }

                        dc.DrawText(text, new Point(textLoc.X - (text.Width + noteWidth) / 2, textLoc.Y));
                        dc.Pop(); //Text

                        // Draws three nested outlines, each inset one more pixel, with pens of
                        // falling alpha, so the area color fades inward.
                        if (presence.PersonPresence.Area != null)
                        {
                            for (int i = 0; i < 3; i++)
                            {
                                Pen pen = ColorsCache.GetPens(presence.PersonPresence.Area)[i];
                                // An open left side sets startModifier to i, which cancels the
                                // inset and runs the lines out to the bar's left edge. An open
                                // right side sets endModifier to 0 for the same effect on the
                                // right.
                                double startModifier = presence.IsLeftOpen ? i : 0;
                                double endModifier = presence.IsRightOpen ? 0 : i;
                                var lineSegments = new List<LineSegment>
                                {
                                    new LineSegment(new Point(PosX_1 + 0.5 + i - startModifier, posY + actualHeight - 0.5 - i), !presence.IsLeftOpen),
                                    new LineSegment(new Point(PosX_2 - endModifier - 0.5, posY + actualHeight - 0.5 - i), true),
                                    new LineSegment(new Point(PosX_2 - endModifier - 0.5, posY + 0.5 + i), !presence.IsRightOpen),
                                };

                                // The figure goes top-left, bottom-left, bottom-right, top-right
                                // and closes back along the top. The left and right segments are
                                // stroked only when that side is not open. The 0.5 offsets put the
                                // 1 px lines on pixel centers.
                                var pathFigure = new PathFigure(new Point(PosX_1 + i + 0.5 - startModifier, posY + 0.5 + i), lineSegments, true);
                                var pathGeometry = new PathGeometry(new PathFigure[] { pathFigure });
                                pathGeometry.Freeze();

                                dc.DrawGeometry(null, pen, pathGeometry);
                            }
                        }




                    }
                }
            }

        }

        /// <summary>
        /// Exposes the visuals to WPF so they are rendered and hit-tested. Their order in children
        /// is the drawing order.
        /// </summary>
        protected override int VisualChildrenCount { get { return children.Count; } }
        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= children.Count)
            {
                throw new ArgumentOutOfRangeException();
            }

            return children[index];
        }

        /// <summary>
        /// Owned by this host; its parent is set in the constructor.
        /// </summary>
        VisualCollection children;

        /// <summary>
        /// The application-wide popup shared by all hosts, set up in the constructor.
        /// </summary>
        Popup PresencePopup;

    }
}
