/*
 * A WinForms ProfessionalColorTable that supplies tool strip, menu, button and tab colors in three
 * tiers: one palette when visual styles are active on OS major version 6 or later, a second when
 * visual styles are active on an earlier OS, and a system-color based palette otherwise. The two
 * cached flags ShouldUseVisualStyles and ShouldUseVistaColoring decide the tier; they are computed
 * lazily under one lock and cleared whenever SystemEvents reports a user preference change, so the
 * next color read picks up a new theme. Many properties derive from others (menu colors from
 * button colors, strip begin/end from a middle color through ColorUtilities.MutateBrighter), so
 * changing one base property shifts every color built on it.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using Microsoft.Win32;
using Bentley.UI.Drawing;

namespace Bentley.TaskNavigation.TaskCombo
{
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class BentleyProfessionalColorTable : ProfessionalColorTable
    {
        /// <summary>
        /// Backing field for SharedInstance; stays null until the first read of that property.
        /// </summary>
        static BentleyProfessionalColorTable s_sharedInstance;
        /// <summary>
        /// Lazily created process-wide instance. The null check and assignment are not inside
        /// m_colorDeterminationLock, so the lock only guards the two tier flags, not this creation.
        /// </summary>
        public static BentleyProfessionalColorTable SharedInstance
        {
            get {
                if (null == s_sharedInstance)
                    s_sharedInstance = new BentleyProfessionalColorTable ();

                return s_sharedInstance; 
            }
        }

        /// <summary>
        /// Cached result of VisualStyleRenderer.IsSupported; null means "not yet computed or reset
        /// by a preference change".
        /// </summary>
        Nullable<bool> m_useVisualStyles = null;
        /// <summary>
        /// Cached result of the Vista-tier test; null has the same meaning as for
        /// m_useVisualStyles, and the two are reset together.
        /// </summary>
        Nullable<bool> m_useVistaColoring = null;
        /// <summary>
        /// Guards both cached flags so a reset from the SystemEvents handler cannot interleave with
        /// a getter that is filling them in.
        /// </summary>
        object m_colorDeterminationLock = new object ();

        /// <summary>
        /// constructor
        /// </summary>
        public BentleyProfessionalColorTable ()
        {
            // Detect color related user preferences changes
            SystemEvents.UserPreferenceChanged += new UserPreferenceChangedEventHandler ( 
                                                            SystemEvents_UserPreferenceChanged );
        }

        /// <summary>
        /// destructor
        /// </summary>
        ~BentleyProfessionalColorTable ()
        {
            // Removes the handler attached in the constructor, using a new delegate over the same
            // method, which delegate equality treats as the same subscription.
            SystemEvents.UserPreferenceChanged -= new UserPreferenceChangedEventHandler ( 
                                                            SystemEvents_UserPreferenceChanged );

        }

        /// <summary>
        /// True when visual styles can currently be drawn; the first tier test behind nearly every
        /// theme-dependent color below.
        /// </summary>
        public bool ShouldUseVisualStyles
        {
            get { 
                // Will be updated on theme changed or visual style enabled/disabled events
                lock (m_colorDeterminationLock) {
                    // Computed on first use after construction or after a reset, then reused until
                    // the next UserPreferenceChanged event clears it.
                    if (m_useVisualStyles == null) // not initialized
                        m_useVisualStyles = VisualStyleRenderer.IsSupported;

                    return m_useVisualStyles.Value;
                }
            }
        }

        /// <summary>
        /// True only when visual styles are in use and the OS major version is 6 or higher; e.g.
        /// styles on with major 5 gives false, so colors fall to the visual-styles tier.
        /// </summary>
        public bool ShouldUseVistaColoring
        {
                // Will be updated on theme changed or visual style enabled/disabled events
            get {
                // ShouldUseVisualStyles takes this same lock while it is held here; C# lock is
                // reentrant on the same thread, so the nested call does not deadlock.
                lock (m_colorDeterminationLock) {
                    if (m_useVistaColoring == null) // not initialized
                        m_useVistaColoring = ShouldUseVisualStyles 
                            && Environment.OSVersion.Version.Major >= 6;

                    return m_useVistaColoring.Value;
                }
            }
        }

        /// <summary>
        /// handler for UserPreferenceChanged events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        void SystemEvents_UserPreferenceChanged ( object sender, UserPreferenceChangedEventArgs args )
        {
            // reset local value, which will force re-calculation later
            lock (m_colorDeterminationLock) {
                // Both flags are cleared together so the Vista flag cannot stay true after visual
                // styles are turned off; the next property read recomputes them.
                m_useVistaColoring = null;
                m_useVisualStyles = null;
            }
        }


#region ProfessionalColorTable overloaded properties

        /// <summary>
        /// Each tiered getter checks the Vista flag before the visual-styles flag; since the Vista
        /// flag implies visual styles, reversing the order would make the Vista branch unreachable.
        /// </summary>
        public override Color ButtonCheckedGradientBegin
        {
            get 
            {
                if (ShouldUseVistaColoring)
                    return Color.FromArgb ( 251, 219, 181);

                if (ShouldUseVisualStyles)
                    return Color.FromArgb ( 255, 223, 154 );

                // Classic fallback: begin, middle and end of the checked gradient share one value,
                // so the checked button is drawn as a flat fill.
                return Color.FromArgb( 182, 189, 210 );
            }
        }

        /// <summary>
        /// Middle stop of the checked-button gradient, also returned by
        /// ButtonCheckedGradientMiddle2 outside the Vista tier.
        /// </summary>
        public override Color ButtonCheckedGradientMiddle
        {
            get 
            {
                if (ShouldUseVistaColoring)
                    return Color.FromArgb ( 254, 199, 120 );

                if (ShouldUseVisualStyles)
                    return Color.FromArgb ( 255, 195, 116 );

                return Color.FromArgb ( 182, 189, 210 );
            }
        }

        // Added 2nd middle color for Vista coloring
        public Color ButtonCheckedGradientMiddle2
        {
            get 
            {
                // Only the Vista tier uses a four-stop gradient; elsewhere this repeats the first
                // middle color so a four-stop fill degrades to three distinct stops.
                if (ShouldUseVistaColoring)
                    return Color.FromArgb ( 254, 180, 86 );

                return ButtonCheckedGradientMiddle;
            }
        }

        public override Color ButtonCheckedGradientEnd
        {
            get 
            {
                if (ShouldUseVistaColoring)
                    return Color.FromArgb ( 253, 253, 159);

                if (ShouldUseVisualStyles)
                    return Color.FromArgb ( 255, 166, 76 );

                return Color.FromArgb ( 182, 189, 210 );
            }
        }

        /// <summary>
        /// Same in every tier, unlike the pressed gradient it surrounds.
        /// </summary>
        public override Color ButtonPressedBorder
        {
            get {  return Color.FromArgb ( 49, 106, 197); }
        }

        /// <summary>
        /// Pressed-button gradient start; reused by MenuItemPressedGradientBegin in the Vista tier.
        /// </summary>
        public override Color ButtonPressedGradientBegin
        {
            get 
            { 
                if (ShouldUseVistaColoring)
                    return Color.FromArgb ( 252, 177, 109);

                if (ShouldUseVisualStyles)
                    return Color.FromArgb ( 254, 128, 62 );

                return Color.FromArgb ( 133, 146, 181 );
            }
        }

        public override Color ButtonPressedGradientMiddle
        {
            get 
            { 
                if (ShouldUseVistaColoring)
                    return Color.FromArgb ( 255, 170, 70 );

                if (ShouldUseVisualStyles)
                    return Color.FromArgb ( 255, 177, 109 );

                return Color.FromArgb ( 133, 146, 181 );
            }
        }

        // Added 2nd middle color for Vista coloring
        public Color ButtonPressedGradientMiddle2
        {
            get 
            { 
                // Not part of ProfessionalColorTable, so the stock ToolStripProfessionalRenderer
                // does not read it; only code using this type directly sees the second middle
                // stop.
                if (ShouldUseVistaColoring)
                    return Color.FromArgb ( 255, 141, 5);

                return ButtonPressedGradientMiddle;
            }
        }

        public override Color ButtonPressedGradientEnd
        {
            get 
            {
                if (ShouldUseVistaColoring)
                    return Color.FromArgb ( 255, 196, 80);

                if (ShouldUseVisualStyles)
                    return Color.FromArgb ( 255, 223, 154 );

                return Color.FromArgb ( 133, 146, 181 );
            }
        }

        /// <summary>
        /// Fixed selected-button border, independent of tier.
        /// </summary>
        public override Color ButtonSelectedBorder
        {
            get {  return Color.FromArgb ( 0, 0, 128); }
        }

        /// <summary>
        /// Selected-button gradient; its stops also drive CheckBackground, MenuItemSelected and, in
        /// the Vista tier, every MenuItemSelected gradient stop.
        /// </summary>
        public override Color ButtonSelectedGradientBegin
        {
            get 
            { 
                if (ShouldUseVistaColoring)
                    return Color.FromArgb ( 254, 247, 213);

                if (ShouldUseVisualStyles)
                    return Color.FromArgb ( 255, 255, 222 );

                return Color.FromArgb ( 182, 189, 210 );
             }
        }

        public override Color ButtonSelectedGradientMiddle
        {
            get 
            { 
                if (ShouldUseVistaColoring)
                    return Color.FromArgb ( 250, 229, 168);

                if (ShouldUseVisualStyles)
                    return Color.FromArgb ( 255, 225, 172 );

                return Color.FromArgb ( 182, 189, 210 );
             }
        }

        // Added 2nd middle color for Vista coloring
        public Color ButtonSelectedGradientMiddle2
        {
            get 
            { 
                if (ShouldUseVistaColoring)
                    return Color.FromArgb ( 255, 208, 72);

                return ButtonSelectedGradientMiddle;
             }
        }

        public override Color ButtonSelectedGradientEnd
        {
            get 
            { 
                if (ShouldUseVistaColoring)
                    return Color.FromArgb ( 255, 229, 159);

                if (ShouldUseVisualStyles)
                    return Color.FromArgb ( 255, 203, 136 );

                return Color.FromArgb ( 182, 189, 210 );
            }
        }



        /// <summary>
        /// Check backgrounds reuse the selected-button stops, so they follow the same tier changes;
        /// pressed and selected checks share ButtonSelectedGradientEnd.
        /// </summary>
        public override Color CheckBackground
        {
            get {  return ButtonSelectedGradientMiddle; }
        }

        public override Color CheckPressedBackground
        {
            get {  return ButtonSelectedGradientEnd; }
        }

        public override Color CheckSelectedBackground
        {
            get {  return ButtonSelectedGradientEnd; }
        }

        /// <summary>
        /// Image margin is the ButtonFace system color in the middle with begin and end obtained
        /// from it through MutateBrighter with 24 and -40; the same offsets are used for the tool
        /// strip and overflow button gradients.
        /// </summary>
        public override Color ImageMarginGradientBegin
        {
            get {  return ColorUtilities.MutateBrighter ( ImageMarginGradientMiddle, 24 ); }
        }

        public override Color ImageMarginGradientMiddle
        {
            get {  return SystemColors.ButtonFace; }
        }

        public override Color ImageMarginGradientEnd
        {
            get {  return ColorUtilities.MutateBrighter ( ImageMarginGradientMiddle, -40 ); }
        }

        /// <summary>
        /// Menu borders follow the system text color rather than a fixed value, so they change with
        /// the system color scheme.
        /// </summary>
        public override Color MenuBorder
        {
            get {  return SystemColors.ControlText; }
        }

        public override Color MenuItemBorder
        {
            get {  return SystemColors.ControlText; }
        }

        /// <summary>
        /// Single fallback color for all pressed menu stops outside the Vista tier; virtual, so a
        /// subclass can change every non-Vista pressed stop at once.
        /// </summary>
        public virtual Color MenuItemPressed
        {
            get {  return Color.FromArgb ( 245, 245, 245 ); }
        }

        /// <summary>
        /// Vista tier copies the pressed-button gradient onto pressed menu items; other tiers give
        /// a flat MenuItemPressed fill.
        /// </summary>
        public override Color MenuItemPressedGradientBegin
        {
            get 
            {
                if (ShouldUseVistaColoring)
                    return ButtonPressedGradientBegin;

                return MenuItemPressed; 
            }
        }

        public override Color MenuItemPressedGradientMiddle
        {
            get 
            {
                if (ShouldUseVistaColoring)
                    return ButtonPressedGradientMiddle;

                return MenuItemPressed; 
            }
        }

        // Added 2nd middle color for Vista coloring
        public virtual Color MenuItemPressedGradientMiddle2
        {
            get 
            {
                // Fourth stop of the pressed-menu gradient, taken from
                // ButtonPressedGradientMiddle2 in the Vista tier.
                if (ShouldUseVistaColoring)
                    return ButtonPressedGradientMiddle2;

                return MenuItemPressed; 
            }
        }

        public override Color MenuItemPressedGradientEnd
        {
            get 
            {
                if (ShouldUseVistaColoring)
                    return ButtonPressedGradientEnd;

                return MenuItemPressed; 
            }
        }

        /// <summary>
        /// Selected menu items reuse ButtonSelectedGradientMiddle, so outside the Vista tier the
        /// selection is a flat fill in the selected-button middle color.
        /// </summary>
        public override Color MenuItemSelected
        {
            get {  return ButtonSelectedGradientMiddle; }
        }

        public override Color MenuItemSelectedGradientBegin
        {
            get 
            {
                if (ShouldUseVistaColoring)
                    return ButtonSelectedGradientBegin;

                return MenuItemSelected; 
            }
        }

        /// <summary>
        /// Not an override; ProfessionalColorTable has only begin and end stops for selected menu
        /// items, so this middle stop is read only through this type.
        /// </summary>
        public Color MenuItemSelectedGradientMiddle
        {
            get 
            {
                if (ShouldUseVistaColoring)
                    return ButtonSelectedGradientMiddle;

                return MenuItemSelected; 
            }
        }

        // Added 2nd middle color for Vista coloring
        public Color MenuItemSelectedGradientMiddle2
        {
            get 
            {
                if (ShouldUseVistaColoring)
                    return ButtonSelectedGradientMiddle2;

                return MenuItemSelected; 
            }
        }

        public override Color MenuItemSelectedGradientEnd
        {
            get 
            {
                if (ShouldUseVistaColoring)
                    return ButtonSelectedGradientEnd;

                return MenuItemSelected; 
            }
        }

        /// <summary>
        /// Menu strip and status strip gradients delegate to the tool strip gradient, so all three
        /// strips render alike and change together.
        /// </summary>
        public override Color MenuStripGradientBegin
        {
            get {  return ToolStripGradientBegin; }
        }

        public override Color MenuStripGradientEnd
        {
            get {  return ToolStripGradientEnd; }
        }

        public override Color StatusStripGradientBegin
        {
            get {  return ToolStripGradientBegin; }
        }

        public override Color StatusStripGradientEnd
        {
            get {  return ToolStripGradientEnd; }
        }

        /// <summary>
        /// Border is derived from the already-adjusted ToolStripGradientEnd, so it stacks a -15
        /// adjustment on top of the -40 one.
        /// </summary>
        public override Color ToolStripBorder
        {
            get {  return ColorUtilities.MutateBrighter ( ToolStripGradientEnd, -15 ); }
        }

        /// <summary>
        /// Tool strip gradient is built around SystemColors.ButtonFace, so it follows the system
        /// color scheme rather than the theme tier.
        /// </summary>
        public override Color ToolStripGradientBegin
        {
            get {  return ColorUtilities.MutateBrighter ( ToolStripGradientMiddle, 24 ); }
        }

        public override Color ToolStripGradientMiddle
        {
            get {  return SystemColors.ButtonFace; }
        }

        public override Color ToolStripGradientEnd
        {
            get {  return ColorUtilities.MutateBrighter ( ToolStripGradientMiddle, -40 ); }
        }

        /// <summary>
        /// Overflow button uses ButtonShadow as its middle, with begin and end derived the same way
        /// as the tool strip gradient.
        /// </summary>
        public override Color OverflowButtonGradientBegin
        {
            get {  return ColorUtilities.MutateBrighter ( OverflowButtonGradientMiddle, 24 ); }
        }

        public override Color OverflowButtonGradientMiddle
        {
            get {  return SystemColors.ButtonShadow; }
        }

        public override Color OverflowButtonGradientEnd
        {
            get {  return ColorUtilities.MutateBrighter ( OverflowButtonGradientMiddle, -40 ); }
        }

        /// <summary>
        /// Separators use the dark and light-light control system colors for their two lines.
        /// </summary>
        public override Color SeparatorDark
        {
            get {  return SystemColors.ControlDark; }
        }

        public override Color SeparatorLight
        {
            get {  return SystemColors.ControlLightLight; }
        }

#endregion // ProfessionalColorTable overloaded properties

#region MicroStation custom colors

        /// <summary>
        /// Custom colors from here on are not read by the base renderer; they serve code that asks
        /// this type for them by name.
        /// </summary>
        public virtual Color ButtonCheckedBorder
        {
            get {  return Color.FromArgb ( 49, 106, 197 ); }
        }

        /// <summary>
        /// Position-mapping emblem colors are fixed; only the text color follows the system scheme.
        /// </summary>
        public virtual Color ActivePositionMappingEmblemGradientBegin
        {
            get {  return Color.FromArgb ( 193, 218, 255 ); }
        }

        public virtual Color ActivePositionMappingEmblemGradientEnd
        {
            get {  return Color.FromArgb ( 127, 177, 250 ); }
        }

        public virtual Color ActivePositionMappingTextColor
        {
            get {  return SystemColors.ControlText; }
        }

        /// <summary>
        /// Outside the Vista tier the active tab is built from SystemColors.ActiveCaption, with
        /// begin and end equal and the middle passed through MutateBrighter with 0.075, a
        /// fractional argument unlike the integer offsets used for strip gradients.
        /// </summary>
        public virtual Color ActiveTabGradientBegin
        {
            get {  return (ShouldUseVistaColoring ? Color.FromArgb ( 234, 246, 253 ) :
                        SystemColors.ActiveCaption); }
        }

        public virtual Color ActiveTabGradientMiddle
        {
            get {  return (ShouldUseVistaColoring ? Color.FromArgb ( 217, 240, 252 ) :
                        ColorUtilities.MutateBrighter ( SystemColors.ActiveCaption, 0.075 )); }
        }

        /// <summary>
        /// Vista tier gives a distinct second middle stop; other tiers repeat
        /// ActiveTabGradientMiddle so the gradient keeps four stops with only three distinct
        /// values.
        /// </summary>
        public virtual Color ActiveTabGradientMiddle2
        {
            get {  return (ShouldUseVistaColoring ? Color.FromArgb ( 190, 230, 253 ) :
                        ActiveTabGradientMiddle); }
        }

        public virtual Color ActiveTabGradientEnd
        {
            get {  return (ShouldUseVistaColoring ? Color.FromArgb ( 167, 217, 245 ) :
                        SystemColors.ActiveCaption); }
        }

        /// <summary>
        /// Hovered tabs have no system-color branch: both tiers return fixed colors, and outside
        /// the Vista tier begin and end are equal.
        /// </summary>
        public virtual Color HoveredTabGradientBegin
        {
            // The Vista-tier hovered tab stops match the Vista-tier selected-button stops, so
            // hovered tabs and selected buttons look alike on that tier.
            get {  return (ShouldUseVistaColoring ? Color.FromArgb ( 254, 247, 213 ) :
                        Color.FromArgb ( 255, 166, 76 )); }
        }

        public virtual Color HoveredTabGradientMiddle
        {
            get {  return (ShouldUseVistaColoring ? Color.FromArgb ( 250, 229, 168 ) :
                        Color.FromArgb ( 255, 229, 203 )); }
        }

        public virtual Color HoveredTabGradientMiddle2
        {
            get {  return (ShouldUseVistaColoring ? Color.FromArgb ( 255, 208, 72 ) :
                        Color.FromArgb ( 255, 191, 127 )); }
        }

        public virtual Color HoveredTabGradientEnd
        {
            get {  return (ShouldUseVistaColoring ? Color.FromArgb ( 255, 229, 159 ) :
                        Color.FromArgb ( 255, 166, 76 )); }
        }

        /// <summary>
        /// Inactive tabs mirror the active-tab pattern, using SystemColors.Control as the non-Vista
        /// base instead of ActiveCaption.
        /// </summary>
        public virtual Color InactiveTabGradientBegin
        {
            get {  return (ShouldUseVistaColoring ? Color.FromArgb ( 242, 242, 242 ) :
                        SystemColors.Control); }

        }

        public virtual Color InactiveTabGradientMiddle
        {
            get {  return (ShouldUseVistaColoring ? Color.FromArgb ( 235, 235, 235 ) :
                        ColorUtilities.MutateBrighter ( SystemColors.Control, 0.075 )); }

        }

        public virtual Color InactiveTabGradientMiddle2
        {
            get {  return (ShouldUseVistaColoring ? Color.FromArgb ( 221, 221, 221 ) :
                        InactiveTabGradientMiddle); }
        }

        public virtual Color InactiveTabGradientEnd
        {
            get {  return (ShouldUseVistaColoring ? Color.FromArgb ( 207, 207, 207 ) :
                        SystemColors.Control); }
        }

        /// <summary>
        /// Inactive emblem colors are fixed, while its text uses GrayText so it reads as disabled
        /// under the system scheme.
        /// </summary>
        public virtual Color InactivePositionMappingEmblemGradientBegin
        {
            get {  return Color.FromArgb ( 255, 255, 255 ); }
        }

        public virtual Color InactivePositionMappingEmblemGradientEnd
        {
            get {  return Color.FromArgb ( 210, 204, 216 ); }
        }

        public virtual Color InactivePositionMappingTextColor
        {
            get {  return SystemColors.GrayText; }
        }

        /// <summary>
        /// Partly transparent white; alpha rises from 112 at the start to 172 at the end, so the
        /// highlight grows more opaque along the gradient.
        /// </summary>
        public virtual Color TabIconHighlightGradientBegin
        {
            get {  return Color.FromArgb ( 112, 255, 255, 255 ); }
        }

        public virtual Color TabIconHighlightGradientEnd
        {
            get {  return Color.FromArgb ( 172, 255, 255, 255 ); }
        }

#endregion // MicroStation custom colors

    }

}
