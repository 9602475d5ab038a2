/*
 * Builds GDI+ gradient and solid brushes from the colors of a BentleyProfessionalColorTable, for
 * painting the task combo's buttons, menu items, tabs, emblems, tab icons and image margins. Each
 * public brush has an overload that takes only the area and forwards
 * BentleyProfessionalColorTable.SharedInstance, and an overload that takes an explicit table. Most
 * methods first choose a ColorBlend layout by the table's ShouldUseVistaColoring flag, using the
 * private helpers to place the stops. They then hand that blend and the area to ColorUtilities to
 * make a vertical or horizontal linear gradient brush. Every ColorBlend and SolidBrush here is
 * created fresh on each call, so a caller may edit a returned blend without changing the table or
 * any other caller's result.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using Bentley.UI.Drawing;

namespace Bentley.TaskNavigation.TaskCombo
{
    /// <summary>
    /// Holds no fields, so its methods can be called in any order. Each result depends only on the
    /// table's current colors, the area and the direction flag.
    /// </summary>
    public static class BentleyProfessionalColorTableBrushFactory
    {
        #region Helpers    
        /// <summary>
        /// Four-stop layout for flat items: col1 at the top edge, col2 a quarter of the way down,
        /// col3 at 45% and col4 at the bottom. The col2-to-col3 band is short (20% of the height)
        /// and is followed by a long fade to col4. For a 20-pixel area the band covers about pixels
        /// 5 to 9. The first stop is 0 and the last is 1, as GDI+ interpolation colors require.
        /// </summary>
        private static ColorBlend CreateVistaFlatItemColorBlend(Color col1, Color col2, Color col3, Color col4)
        {
            ColorBlend colorBlend = new ColorBlend(4);
            colorBlend.Positions[0] = 0.0f;
            colorBlend.Colors[0] = col1;
            colorBlend.Positions[1] = .25f;
            colorBlend.Colors[1] = col2;
            colorBlend.Positions[2] = .45f;
            colorBlend.Colors[2] = col3;
            colorBlend.Positions[3] = 1.0f;
            colorBlend.Colors[3] = col4;
            return colorBlend;
        }

        /// <summary>
        /// Three-stop layout with col2 exactly at mid-height, so each half of the area gets an even
        /// fade. The Vista-coloring methods use the four-stop layout instead.
        /// </summary>
        private static ColorBlend CreateSimpleTriColorBlend(Color col1, Color col2, Color col3)
        {
            ColorBlend colorBlend = new ColorBlend(3);
            colorBlend.Positions[0] = 0.0f;
            colorBlend.Colors[0] = col1;
            colorBlend.Positions[1] = .5f;
            colorBlend.Colors[1] = col2;
            colorBlend.Positions[2] = 1.0f;
            colorBlend.Colors[2] = col3;
            return colorBlend;
        }

        /// <summary>
        /// Tab layout with a two-stop band between col2 and col3. With wider false the band runs
        /// from 48% to 52%, a near-hard edge at mid-height. With wider true it runs from 35% to
        /// 45%, softer and above center. For a 40-pixel tab, false puts the inner stops at 19.2 and
        /// 20.8 pixels, and true puts them at 14 and 18.
        /// </summary>
        private static ColorBlend CreateVistaTabColorBlend(Color col1, Color col2, Color col3, Color col4, bool wider)
        {
            ColorBlend colorBlend = new ColorBlend(4);
            colorBlend.Positions[0] = 0.0f;
            colorBlend.Colors[0] = col1;
            // In both choices the second position stays below the third, so the four positions
            // keep ascending from 0 to 1.
            colorBlend.Positions[1] = wider? .35f: .48f;
            colorBlend.Colors[1] = col2;
            colorBlend.Positions[2] = wider ? .45f : .52f;
            colorBlend.Colors[2] = col3;
            colorBlend.Positions[3] = 1.0f;
            colorBlend.Colors[3] = col4;
            return colorBlend;
        }

        /// <summary>
        /// Five-stop tab layout that places col2 twice, at 10% and 50%, with col3 at 30%. col3
        /// therefore forms a peak between two col2 stops, and the lower half fades to col4. Passing
        /// the same color as col1 and col2 makes the top tenth a solid band.
        /// </summary>
        private static ColorBlend CreateNonVistaTabColorBlend(Color col1, Color col2, Color col3, Color col4)
        {
            ColorBlend colorBlend = new ColorBlend(5);
            colorBlend.Positions[0] = 0.0f;
            colorBlend.Colors[0] = col1;
            colorBlend.Positions[1] = .1f;
            colorBlend.Colors[1] = col2;
            colorBlend.Positions[2] = .3f;
            colorBlend.Colors[2] = col3;
            colorBlend.Positions[3] = .5f;
            colorBlend.Colors[3] = col2;
            colorBlend.Positions[4] = 1.0f;
            colorBlend.Colors[4] = col4;
            return colorBlend;
        }
        #endregion

        #region Button

        /// <summary>
        /// ButtonCheckedGradientMiddle2 is read only on the Vista path; the three-stop path skips
        /// it.
        /// </summary>
        public static ColorBlend CreateButtonCheckedFillBlend(BentleyProfessionalColorTable colorTable)
        {
            if (colorTable.ShouldUseVistaColoring)
            {
                return CreateVistaFlatItemColorBlend(colorTable.ButtonCheckedGradientBegin,
                                                     colorTable.ButtonCheckedGradientMiddle,
                                                     colorTable.ButtonCheckedGradientMiddle2,
                                                     colorTable.ButtonCheckedGradientEnd);
            }
            else
            {
                return CreateSimpleTriColorBlend(colorTable.ButtonCheckedGradientBegin,
                                                 colorTable.ButtonCheckedGradientMiddle,
                                                 colorTable.ButtonCheckedGradientEnd);
            }
        }
        
        /// <summary>
        /// Same result as passing SharedInstance to the two-argument overload.
        /// </summary>
        public static Brush CreateButtonCheckedFillBrush(Rectangle area)
        {
            return CreateButtonCheckedFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }
    
        /// <summary>
        /// The blend is rebuilt on each call, so the brush reflects the table's colors at that
        /// moment, and the area sets the span the vertical gradient covers.
        /// </summary>
        public static Brush CreateButtonCheckedFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area,
                CreateButtonCheckedFillBlend(colorTable));
        }    

        /// <summary>
        /// Starts from the same stops and positions as CreateButtonCheckedFillBlend, then swaps
        /// each color for a gray. The gradient keeps the shape of the enabled checked fill while
        /// losing its hue.
        /// </summary>
        public static ColorBlend CreateButtonCheckedDisabledFillBlend(BentleyProfessionalColorTable colorTable)
        {
            ColorBlend colorBlend = null;
            if (colorTable.ShouldUseVistaColoring)
            {
                colorBlend = CreateVistaFlatItemColorBlend(colorTable.ButtonCheckedGradientBegin,
                                                           colorTable.ButtonCheckedGradientMiddle,
                                                           colorTable.ButtonCheckedGradientMiddle2,
                                                           colorTable.ButtonCheckedGradientEnd);
            }
            else
            {
                colorBlend = CreateSimpleTriColorBlend(colorTable.ButtonCheckedGradientBegin,
                                                        colorTable.ButtonCheckedGradientMiddle,
                                                        colorTable.ButtonCheckedGradientEnd);
            }
            // Scale up all the colors for our intent of a gray looks-like-disabled effect for items in the
            // hovered dropdown grid that are Enabled == false. The default designed user intent is that the
            // item will be kept checked as the toggling will control the addition/removal of the item from the
            // favorites while the user has the dropdown grid visible - even though the item is disabled. We want
            // to give them a visual Enabled == false but also give them a keypoint of where the checked item
            // is in the grid still so that they can see the favorites stacked just the same as if hell
            // frozen over and this TaskCombo became a libary of all ControlsTaskDef objects rather than the tools
            // the designer happened to put in the UI library for the user to see. More simply, tools should already
            // be disabled if the MDL app isn't running. This feature is a fluke/extra and serves no inherent user
            // benefit beyond the one stated above. We don't even provide a tooltip over this item telling the user
            // why it is disabled.
            for (int i = 0; i < colorBlend.Colors.Length; ++i)
            {
                // Each stop is reduced to a single brightness value. The gray is that value raised
                // by 10% and scaled to the 0 to 255 channel range.
                double brightness = ColorUtilities.BrightnessOf(colorBlend.Colors[i]);
                // Worked numbers: brightness 0.5 gives 0.5 * 1.1 * 255 = 140.25, which the cast
                // cuts to 140. Brightness 0.95 gives 266.475, cast to 266, which the next check
                // caps at 255. The cast truncates toward zero rather than rounding.
                int colorIndex = (int)(brightness * 1.1 * 255);

                if (colorIndex > 255)// No wrap-around/overflow
                    colorIndex = 255;
                
                // The three-argument FromArgb sets alpha to 255 with equal red, green and blue.
                // Any transparency in the table's checked colors does not reach the disabled fill.
                colorBlend.Colors[i] = Color.FromArgb(colorIndex, colorIndex, colorIndex);
            }
            
            return colorBlend;
        }
        
        /// <summary>
        /// Uses the shared table.
        /// </summary>
        public static Brush CreateButtonCheckedDisabledFillBrush(Rectangle area)
        {
            return CreateButtonCheckedDisabledFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }
        
        /// <summary>
        /// The disabled blend is recomputed on every call, so the brightness scaling always starts
        /// from the table's current checked colors.
        /// </summary>
        public static Brush CreateButtonCheckedDisabledFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area, 
                CreateButtonCheckedDisabledFillBlend(colorTable));
        }

        /// <summary>
        /// Makes the same layout choice as the checked fill, but reads the ButtonPressed colors;
        /// the two brush overloads below wrap it.
        /// </summary>
        public static ColorBlend CreateButtonPressedFillBlend(BentleyProfessionalColorTable colorTable)
        {
            if (colorTable.ShouldUseVistaColoring)
            {
                return CreateVistaFlatItemColorBlend(colorTable.ButtonPressedGradientBegin,
                                                     colorTable.ButtonPressedGradientMiddle,
                                                     colorTable.ButtonPressedGradientMiddle2,
                                                     colorTable.ButtonPressedGradientEnd);
            }
            else
            {
                return CreateSimpleTriColorBlend(colorTable.ButtonPressedGradientBegin,
                                                 colorTable.ButtonPressedGradientMiddle,
                                                 colorTable.ButtonPressedGradientEnd);
            }
        }

        //  Vista color table provides richer color logic than a simple tricolor blend.
        //  The following 2 brushes are necessary to handle this logic. 
        public static Brush CreateButtonPressedFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateButtonPressedFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }
    
        /// <summary>
        /// The pressed fill is always a vertical gradient; only the number and placement of stops
        /// depend on the coloring mode.
        /// </summary>
        public static Brush CreateButtonPressedFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area, 
                CreateButtonPressedFillBlend(colorTable));
        }
        #endregion 

        #region Button Dropdown

        /// <summary>
        /// Returns the raw blend from the shared table, for callers that need stops rather than a
        /// brush.
        /// </summary>
        public static ColorBlend CreateButtonSelectedFillBlend()
        {
            return CreateButtonSelectedFillBlend(BentleyProfessionalColorTable.SharedInstance);
        }

        /// <summary>
        /// Uses the four-stop layout with ButtonSelectedGradientMiddle2 under Vista coloring;
        /// otherwise uses the three-stop layout without it.
        /// </summary>
        public static ColorBlend CreateButtonSelectedFillBlend(BentleyProfessionalColorTable colorTable)
        {
            ColorBlend colorBlend = null;
            if (colorTable.ShouldUseVistaColoring)
            {
                colorBlend = CreateVistaFlatItemColorBlend(colorTable.ButtonSelectedGradientBegin,
                    colorTable.ButtonSelectedGradientMiddle,
                    colorTable.ButtonSelectedGradientMiddle2,
                    colorTable.ButtonSelectedGradientEnd);
            }
            else
            {
                colorBlend = CreateSimpleTriColorBlend(colorTable.ButtonSelectedGradientBegin,
                    colorTable.ButtonSelectedGradientMiddle,
                    colorTable.ButtonSelectedGradientEnd);
            }

            return colorBlend;
        }

        public static Brush CreateButtonSelectedFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateButtonSelectedFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }

        /// <summary>
        /// A new blend and brush are made per call; nothing is cached between paints.
        /// </summary>
        public static Brush CreateButtonSelectedFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            ColorBlend colorBlend = CreateButtonSelectedFillBlend(colorTable);

            return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area, colorBlend);
        }

        #endregion
         
        #region Menu 

        public static Brush CreateMenuItemPressedFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateMenuItemPressedFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }
    
        /// <summary>
        /// Under Vista coloring this is a vertical four-stop gradient from the MenuItemPressed
        /// gradient colors. Otherwise no gradient is made: the fill is a flat SolidBrush of
        /// MenuItemPressed, and the area plays no part.
        /// </summary>
        public static Brush CreateMenuItemPressedFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            if (colorTable.ShouldUseVistaColoring)
            {
                return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area,
                    CreateVistaFlatItemColorBlend(colorTable.MenuItemPressedGradientBegin,
                                                colorTable.MenuItemPressedGradientMiddle,
                                                colorTable.MenuItemPressedGradientMiddle2,
                                                colorTable.MenuItemPressedGradientEnd));
            }
            else
            {
                // A new SolidBrush on each call; the caller owns it and disposes it after
                // painting.
                return new SolidBrush(colorTable.MenuItemPressed);
            }
        }
    
        public static Brush CreateMenuItemSelectedFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateMenuItemSelectedFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }
    
        /// <summary>
        /// Mirrors the pressed menu fill: a four-stop vertical gradient under Vista coloring,
        /// otherwise a flat SolidBrush of MenuItemSelected that ignores the area.
        /// </summary>
        public static Brush CreateMenuItemSelectedFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            if (colorTable.ShouldUseVistaColoring)
            {
                return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area,
                    CreateVistaFlatItemColorBlend(colorTable.MenuItemSelectedGradientBegin,
                                                colorTable.MenuItemSelectedGradientMiddle,
                                                colorTable.MenuItemSelectedGradientMiddle2,
                                                colorTable.MenuItemSelectedGradientEnd));
            }
            else
            {
                return new SolidBrush(colorTable.MenuItemSelected);
            }
        }
        #endregion 
        
        #region Tab Control 

        public static Brush CreateActiveTabFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateActiveTabFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }
  
        /// <summary>
        /// The Vista path uses the narrow 48% to 52% band. The other path passes
        /// ActiveTabGradientBegin as both the first and second colors. The top 10% is solid Begin,
        /// Middle peaks at 30%, Begin returns at 50%, and the lower half fades to End.
        /// </summary>
        public static Brush CreateActiveTabFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            ColorBlend colorBlend = null;
            if (colorTable.ShouldUseVistaColoring)
            {
                colorBlend = CreateVistaTabColorBlend(colorTable.ActiveTabGradientBegin,
                                                      colorTable.ActiveTabGradientMiddle,
                                                      colorTable.ActiveTabGradientMiddle2,
                                                      colorTable.ActiveTabGradientEnd, false);
            }
            else
            {
                colorBlend = CreateNonVistaTabColorBlend(colorTable.ActiveTabGradientBegin,
                                                         colorTable.ActiveTabGradientBegin,
                                                         colorTable.ActiveTabGradientMiddle,
                                                         colorTable.ActiveTabGradientEnd);
            }
            return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area, colorBlend);
        }

        public static Brush CreateHoveredTabFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateHoveredTabFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }

        /// <summary>
        /// This is the only tab fill that asks for the wider 35% to 45% band. On the non-Vista
        /// path, Middle2 fills the col2 slots at 10% and 50% and Middle is the 30% peak. The active
        /// fill instead puts Begin in those col2 slots.
        /// </summary>
        public static Brush CreateHoveredTabFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            ColorBlend colorBlend = null;
            if (colorTable.ShouldUseVistaColoring)
            {
                colorBlend = CreateVistaTabColorBlend(colorTable.HoveredTabGradientBegin,
                                                      colorTable.HoveredTabGradientMiddle,
                                                      colorTable.HoveredTabGradientMiddle2,
                                                      colorTable.HoveredTabGradientEnd, true);
            }
            else
            {
                colorBlend = CreateNonVistaTabColorBlend(colorTable.HoveredTabGradientBegin,
                                                         colorTable.HoveredTabGradientMiddle2,
                                                         colorTable.HoveredTabGradientMiddle,
                                                         colorTable.HoveredTabGradientEnd);
            }
            return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area, colorBlend);
        }

        public static Brush CreateInactiveTabFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateInactiveTabFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }

        /// <summary>
        /// Same stop layouts as the active tab, with the Inactive colors. Begin again fills both
        /// the first and second slots on the non-Vista path.
        /// </summary>
        public static Brush CreateInactiveTabFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            ColorBlend colorBlend = null;
            if (colorTable.ShouldUseVistaColoring)
            {
                colorBlend = CreateVistaTabColorBlend(colorTable.InactiveTabGradientBegin,
                                                      colorTable.InactiveTabGradientMiddle,
                                                      colorTable.InactiveTabGradientMiddle2,
                                                      colorTable.InactiveTabGradientEnd, false);
            }
            else
            {
                colorBlend = CreateNonVistaTabColorBlend(colorTable.InactiveTabGradientBegin,
                                                         colorTable.InactiveTabGradientBegin,
                                                         colorTable.InactiveTabGradientMiddle,
                                                         colorTable.InactiveTabGradientEnd);
            }
            return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area, colorBlend);
        }

        public static Brush CreateRehoveredTabFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateRehoveredTabFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }

        /// <summary>
        /// Reads the Active tab colors and makes the same layout choices as
        /// CreateActiveTabFillBrush before mirroring the result.
        /// </summary>
        public static Brush CreateRehoveredTabFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            // rehovered colors are similar to active colors but appear in reverse order
            ColorBlend colorBlend = null;
            if (colorTable.ShouldUseVistaColoring)
            {
                colorBlend = CreateVistaTabColorBlend(colorTable.ActiveTabGradientBegin,
                                                      colorTable.ActiveTabGradientMiddle,
                                                      colorTable.ActiveTabGradientMiddle2,
                                                      colorTable.ActiveTabGradientEnd, false);
            }
            else
            {
                colorBlend = CreateNonVistaTabColorBlend(colorTable.ActiveTabGradientBegin,
                                                         colorTable.ActiveTabGradientBegin,
                                                         colorTable.ActiveTabGradientMiddle,
                                                         colorTable.ActiveTabGradientEnd);
            }

            // Mirroring reads colors from the far end and maps each position p of the counterpart
            // stop to 1 - p, so positions still ascend from 0 to 1. Non-Vista trace: stops 0, .1,
            // .3, .5, 1 holding Begin, Begin, Middle, Begin, End become 0, .5, .7, .9, 1 holding
            // End, Begin, Middle, Begin, Begin. Vista trace: positions 0, .48, .52, 1 stay the
            // same, while the colors become End, Middle2, Middle, Begin.
            ColorBlend reverseBlend = new ColorBlend(colorBlend.Colors.Length);
            for (int i = 0; i < colorBlend.Colors.Length; ++i)
            {
                reverseBlend.Colors[i] = colorBlend.Colors[colorBlend.Colors.Length - 1 - i];
                reverseBlend.Positions[i] = 1 - colorBlend.Positions[colorBlend.Positions.Length - 1 - i];
            }
            return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area, reverseBlend);
        }

        public static Brush CreateMouseDownInactiveTabFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateMouseDownInactiveTabFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }

        /// <summary>
        /// A solid press color for an inactive tab, drawn from the hovered palette. In each
        /// coloring mode it takes the color that the hovered gradient places in its second stop:
        /// Middle under Vista coloring, Middle2 otherwise.
        /// </summary>
        public static Brush CreateMouseDownInactiveTabFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            return new SolidBrush(colorTable.ShouldUseVistaColoring ?
                colorTable.HoveredTabGradientMiddle : colorTable.HoveredTabGradientMiddle2);
        }

        public static Brush CreateMouseDownActiveTabFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateMouseDownActiveTabFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }

        /// <summary>
        /// Same color in both coloring modes. ActiveTabGradientMiddle is the 30% peak of the
        /// non-Vista active gradient and the second stop of the Vista one.
        /// </summary>
        public static Brush CreateMouseDownActiveTabFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            return new SolidBrush(colorTable.ActiveTabGradientMiddle);
        }

        public static Brush CreateDisabledTabFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateDisabledTabFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }

        /// <summary>
        /// Ignores both the table and the area. Disabled tabs always take the system control color,
        /// so they follow the desktop theme rather than the table.
        /// </summary>
        public static Brush CreateDisabledTabFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            return new SolidBrush(SystemColors.Control);
        }

        public static Brush CreateActivePositionMappingEmblemFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateActivePositionMappingEmblemFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }

        /// <summary>
        /// Defaults to a vertical gradient.
        /// </summary>
        public static Brush CreateActivePositionMappingEmblemFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            return CreateActivePositionMappingEmblemFillBrush(colorTable, area, true);            
        }

        /// <summary>
        /// Two stops only: Begin at the starting edge and End at the far edge. vertical selects the
        /// top-to-bottom gradient; otherwise ColorUtilities builds the horizontal one.
        /// </summary>
        public static Brush CreateActivePositionMappingEmblemFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area, bool vertical)
        {
            ColorBlend colorBlend = new ColorBlend(2);
            colorBlend.Positions[0] = 0.0f;
            colorBlend.Colors[0] = colorTable.ActivePositionMappingEmblemGradientBegin;
            colorBlend.Positions[1] = 1.0f;
            colorBlend.Colors[1] = colorTable.ActivePositionMappingEmblemGradientEnd;
            if (vertical)
            {
                return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area, colorBlend);
            }
            else
            {
                return ColorUtilities.CreateHorizontalLinearGradientBrushFromBlend(area, colorBlend);
            }
        }

        public static Brush CreateInactivePositionMappingEmblemFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateInactivePositionMappingEmblemFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }

        public static Brush CreateInactivePositionMappingEmblemFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            // Defaults to a vertical gradient, like the active emblem.
            return CreateInactivePositionMappingEmblemFillBrush(colorTable, area, true);
        }

        /// <summary>
        /// Same two-stop shape as the active emblem, read from the Inactive emblem colors.
        /// </summary>
        public static Brush CreateInactivePositionMappingEmblemFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area, bool vertical)
        {
            ColorBlend colorBlend = new ColorBlend(2);
            colorBlend.Positions[0] = 0.0f;
            colorBlend.Colors[0] = colorTable.InactivePositionMappingEmblemGradientBegin;
            colorBlend.Positions[1] = 1.0f;
            colorBlend.Colors[1] = colorTable.InactivePositionMappingEmblemGradientEnd;
            if (vertical)
            {
                return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area, colorBlend);
            }
            else
            {
                return ColorUtilities.CreateHorizontalLinearGradientBrushFromBlend(area, colorBlend);
            }
        }


        #endregion
        #region Tab Icon
 
        public static Brush CreateTabIconHighlightFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateTabIconHighlightFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }

        /// <summary>
        /// Always vertical, with no Vista branch. The two TabIconHighlight colors span the full
        /// height of the area.
        /// </summary>
        public static Brush CreateTabIconHighlightFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            ColorBlend colorBlend = new ColorBlend(2);
            colorBlend.Positions[0] = 0.0f;
            colorBlend.Colors[0] = colorTable.TabIconHighlightGradientBegin;
            colorBlend.Positions[1] = 1.0f;
            colorBlend.Colors[1] = colorTable.TabIconHighlightGradientEnd;
            return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area, colorBlend);
        }
        #endregion
        #region Image Margin        
       
        public static Brush CreateMenuImageMarginFillBrush(Rectangle area)
        {
            // Uses the shared table.
            return CreateMenuImageMarginFillBrush(BentleyProfessionalColorTable.SharedInstance, area);
        }
        
        public static Brush CreateMenuImageMarginFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area)
        {
            // Unlike the emblem brushes, the image margin defaults to the horizontal gradient, so
            // this form fades across the margin rather than down it.
            return CreateMenuImageMarginFillBrush(colorTable, area, false);
        }

        /// <summary>
        /// Two stops from ImageMarginGradientBegin to ImageMarginGradientEnd. The coloring mode has
        /// no effect here, and only the direction flag changes the result.
        /// </summary>
        public static Brush CreateMenuImageMarginFillBrush(BentleyProfessionalColorTable colorTable, Rectangle area, bool vertical)
        {
            ColorBlend colorBlend = new ColorBlend(2);
            colorBlend.Positions[0] = 0.0f;
            colorBlend.Colors[0] = colorTable.ImageMarginGradientBegin;
            colorBlend.Positions[1] = 1.0f;
            colorBlend.Colors[1] = colorTable.ImageMarginGradientEnd;
            if (vertical)
            {
                return ColorUtilities.CreateVerticalLinearGradientBrushFromBlend(area, colorBlend);
            }
            else
            {
                return ColorUtilities.CreateHorizontalLinearGradientBrushFromBlend(area, colorBlend);
            }
        }

        #endregion
    }
}
