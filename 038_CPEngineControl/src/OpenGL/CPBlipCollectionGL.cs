/*
 * Holds a list of blips (marker points) and draws them with immediate-mode OpenGL as fixed-size
 * points, with each blip's index number drawn as text in screen space above it. Each point's color
 * comes from the blip's own color if it has one, otherwise from a color for its type, otherwise
 * from the color passed to Draw. A selection pass instead colors each blip with the id i + 1,
 * encoded by CPPointCloudGL.RGBAFromColor, and GetBlipByColor turns such an id back into the blip.
 * Blips are removed by matching the reference of their GraphicObject, optionally narrowed to one
 * blip type.
 */
using OpenTK;
using OpenTK.Graphics.OpenGL;
using System.Drawing;
using System.Collections.Generic;

namespace CPEngineControl.OpenGL
{
    class CPBlipCollectionGL
    {
        /// <summary>
        /// Gives Draw the engine that projects blip positions to window coordinates and supplies
        /// the viewport width and height for the text overlay.
        /// </summary>
        CPOpenGLData openGlData;
        /// <summary>
        /// Used as the fallback color by ColorArray; Draw uses its color parameter instead.
        /// </summary>
        internal Color Color { get; set; }
        internal int Size { get; set; }
        internal int Count { get { return blips.Count; } }

        List<CPBlip> blips = new List<CPBlip>();
			
		internal CPBlipCollectionGL(CPOpenGLData glData, Color color, int size)
        {
            openGlData = glData;
            Color = color;
            Size = size;
        }

        void Remove(int index)
        {
            blips.RemoveAt(index);
        }

        /// <summary>
        /// Packs four RGBA bytes per blip in list order, so blip 2 fills bytes 8 to 11.
        /// </summary>
        byte[] ColorArray(bool selection)
        {
            var arr = new byte[4 * blips.Count];
            for (int i = 0; i < blips.Count; i++)
            {
                // The inner if/else chooses between the blip's own color and the collection color;
                // the outer else is the selection branch.
                if (!selection)
                    if (blips[i].Color != null)
                    {
                        arr[4 * i + 0] = blips[i].Color.Value.R;
                        arr[4 * i + 1] = blips[i].Color.Value.G;
                        arr[4 * i + 2] = blips[i].Color.Value.B;
                        arr[4 * i + 3] = blips[i].Color.Value.A;
                    }
                    else
                    {
                        arr[4 * i + 0] = Color.R;
                        arr[4 * i + 1] = Color.G;
                        arr[4 * i + 2] = Color.B;
                        arr[4 * i + 3] = Color.A;
                    }
                else
                {
                    byte r, g, b, a;
                    // Ids start at 1, so id 0 is never produced and GetBlipByColor rejects it.
                    CPPointCloudGL.RGBAFromColor((uint)(i + 1), out r, out g, out b, out a);
                    arr[4 * i + 0] = r;
                    arr[4 * i + 1] = g;
                    arr[4 * i + 2] = b;
                    arr[4 * i + 3] = a;
                }
            }
            return arr;
        }

        internal void Add(CPBlip blip)
        {
            blips.Add(blip);
        }

        /// <summary>
        /// Appends in order without checking for duplicates, so the same blip can be stored twice.
        /// </summary>
        internal void Add(List<CPBlip> blips)
        {
            foreach (CPBlip blip in blips)
                Add(blip);
        }

        /// <summary>
        /// Copies the references from the other collection's list and leaves that collection
        /// unchanged.
        /// </summary>
        internal void Add(CPBlipCollectionGL blips)
        {
            foreach (CPBlip blip in blips.blips)
                Add(blip);
        }

        internal void Clear()
        {
            blips.Clear();
        }

        /// <summary>
        /// Uses reference equality on GraphicObject and removes every match, not just the first.
        /// </summary>
        internal void Remove(object graphicObject)
        {
            //cycle from the end to keep index valid after an element is deleted
            for (int i = blips.Count - 1; i >= 0; i--)
                if (blips[i].GraphicObject == graphicObject)
                    Remove(i);
        }

        internal void Remove(object graphicObject, CPBlipType type)
        {
            //cycle from the end to keep index valid after an element is deleted
            for (int i = blips.Count - 1; i >= 0; i--)
                if (blips[i].GraphicObject == graphicObject && blips[i].BlipType == type)
                    Remove(i);
        }

        internal void Draw(Color color, float blipSize, bool selection = false)
        {
            if (blips.Count == 0)
                return;

            GL.Disable(EnableCap.CullFace);     // blip should be visible from both sides
            GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Line);
            // Point size comes from the Size property and is reset to 1 after the loop, so later
            // drawing is not affected.
            GL.PointSize(Size);

            for (int i = 0; i < blips.Count; i++)
            {
                var blip = blips[i];
                byte r, g, b, a;
                if (selection)
                {
                    // Uses the same id scheme as ColorArray, so picking results match
                    // GetBlipByColor.
                    CPPointCloudGL.RGBAFromColor((uint)(i + 1), out r, out g, out b, out a);
                }
                else if(blip.Color!=null)
                {
                    r = blip.Color.Value.R;
                    g = blip.Color.Value.G;
                    b = blip.Color.Value.B;
                    a = blip.Color.Value.A;
                }
                else
                {
                    // Types not listed in the switch keep the color passed in.
                    var col = color;
                    switch (blip.BlipType)
                    {
                        case CPBlipType.Center:
                            col = Color.Red;
                            break;
                        case CPBlipType.StartPoint:
                            col = Color.LightCyan;
                            break;
                        case CPBlipType.EndPoint:
                            col = Color.DarkCyan;
                            break;
                        case CPBlipType.Origin:
                            col = Color.Yellow;
                            break;
                        case CPBlipType.PhotoMark:
                            col = Color.Orange;
                            break;
                    }
                    r = col.R;
                    g = col.G;
                    b = col.B;
                    a = col.A;
                }
                GL.Color4(r, g, b, a);
                GL.Begin(BeginMode.Points);
                GL.Vertex3(blip.X, blip.Y, blip.Z);
                GL.End();
            }

            GL.PointSize(1);

            // Labels are drawn only in the normal pass, so the selection image contains only the
            // id-colored points.
            if (!selection)
            {
                //---- Text Part - draw indexes over blips
                var projCoords = new List<Vector3>();
                // Positions are projected while the scene's projection matrix is still loaded,
                // before it is replaced below.
                for (int i = 0; i < blips.Count; i++)
                {
                    var blip = blips[i];
                    projCoords.Add(openGlData.Engine.Project(blip.X, blip.Y, blip.Z));
                }

                //orthographic projection is needed for drawing texts
                Matrix4d modelMtx;
                // The scene projection is saved here and restored at the end; the modelview matrix
                // is pushed and popped separately.
                GL.GetDouble(GetPName.ProjectionMatrix, out modelMtx);
                GL.MatrixMode(MatrixMode.Projection);
                // This orthographic projection is centered on the origin, so window coordinates
                // are shifted by half the width and height when the text is drawn.
                var projMtx = Matrix4.CreateOrthographic(openGlData.Engine.Width, openGlData.Engine.Height, -1000, 1000);
                GL.LoadMatrix(ref projMtx);
                GL.MatrixMode(MatrixMode.Modelview);
                GL.PushMatrix();
                GL.LoadIdentity();
                //сам отрисовщик
                var font = new Font(FontFamily.GenericSansSerif, 15);
                for (int i = 0; i < blips.Count; i++)
                {
                    var blip = blips[i];
                    // An Idx of -1 marks a blip without a label.
                    if(blip.Idx!=-1)
                    {
                        var text = blip.Idx.ToString();
                        // A new text texture is made for each label on every draw, 15 pixels wide
                        // per character and 20 high.
                        var texture = new CPTexturedTextGL(15 * text.Length, 20, font);
                        texture.DrawText(projCoords[i].X - openGlData.Engine.Width / 2d, projCoords[i].Y - openGlData.Engine.Height / 2d, 0, text, Color.White);
                    }
                }

                GL.PopMatrix();
                GL.MatrixMode(MatrixMode.Projection);
                GL.LoadMatrix(ref modelMtx);
            }
            //----
        }

        /// <summary>
        /// Turns a picking id back into a blip: id 3 returns blips[2]; an id of 0 or one above
        /// Count throws IndexOutOfRangeException.
        /// </summary>
        internal CPBlip GetBlipByColor(uint color)
        {
            if (color == 0 || color > blips.Count)
                throw new System.IndexOutOfRangeException();
            return blips[(int)color - 1];
        }

        internal CPBlip Get(int index)
        {
            return blips[index];
        }

        /// <summary>
        /// Returns the first blip of that type in insertion order, or null if none matches.
        /// </summary>
        internal CPBlip Get(CPBlipType type)
        {
            foreach(var el in blips)
                if (el.BlipType == type)
                    return el;
            return null;
        }

    }
}
