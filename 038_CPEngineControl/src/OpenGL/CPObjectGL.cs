/*
 * Holds the GL-side drawing data for one graphic object: line collections, symbols, marks, an
 * optional point cloud and an optional texture. Draw hands off to the point cloud path when a
 * cloud is set. Otherwise it sets blending, picks a selection or base color and draws each child
 * list and each grouped child object, and it can compile all of that into a display list on first
 * use and replay the list afterwards. Grouped children draw through their parent even when their
 * own object is hidden, and a texture bitmap is uploaded on the first DrawTexture call.
 */
namespace CPEngineControl.OpenGL
{
  using CPEngineControl.Interfaces;
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using OpenTK.Graphics.OpenGL;

  internal class CPObjectGL
  {
    /// <summary>
    /// Set by AddGroupObject when this object becomes a child of another, and lets Draw continue
    /// even when its graphic object is not visible.
    /// </summary>
    private bool group;
    /// <summary>
    /// Display list handle, where 0 means nothing has been compiled yet, so Draw walks the child
    /// lists directly.
    /// </summary>
    private int listId;
    public IGraphicObject GraphicObject { get; set; }
    public int Name { get; set; }
    public List<CPVertexCollectionGL> VectorLineList { get; private set; }
    public List<CPSymbolGL> VectorSymbolList { get; private set; }
    public List<CPMarkGL> MarkList { get; private set; }
    public CPPointCloudGL PointCloud { get; set; }
    public Color Color { get; set; }
    public int AlphaColor { get; set; }
    private float _thickness;
    /// <summary>
    /// A stored thickness of zero reads back as 0.01 before it reaches GL.LineWidth.
    /// </summary>
    public float Thickness
    {
      get
      {
        if (_thickness == 0)
          return 0.01F;
        return _thickness;
      }
      set { _thickness = value; }
    }
    public float Scale { get; set; }
    public System.Drawing.Bitmap TextureImage { get; set; }
    /// <summary>
    /// -1 means no GL texture has been created for this object.
    /// </summary>
    public int IdTexture { get; set; }
    private List<CPObjectGL> glGroupObjects = new List<CPObjectGL>();

    public CPObjectGL(IGraphicObject graphicObject)
    {
      this.GraphicObject = graphicObject;
      this.Name = 0;
      this.VectorLineList = new List<CPVertexCollectionGL>();
      this.VectorSymbolList = new List<CPSymbolGL>();
      this.MarkList = new List<CPMarkGL>();
      this.PointCloud = null;
      this.Color = System.Drawing.Color.White;
      this.AlphaColor = 255;
      this.Thickness = 1.0f;
      this.Scale = 1.0f;
      this.TextureImage = null;
      this.IdTexture = -1;
    }
    /// <summary>
    /// createList decides whether the first full pass is recorded into a display list. Grouped
    /// children are always drawn with false, so their commands land inside the parent's list
    /// instead of lists of their own.
    /// </summary>
    public void Draw(float pixelSize, Color selectionColor, Color selectionColorAux, bool createList)
    {
      // Hidden objects are skipped unless they belong to a group.
      if (!this.group && !this.GraphicObject.Visible)
        return;
      if (this.PointCloud != null)
      {
        this.DrawPointCloud(pixelSize);
        return;
      }
      GL.Enable(EnableCap.Blend);
      GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
      GL.Disable(EnableCap.CullFace);
      GL.Disable(EnableCap.Lighting);
      // The base color takes AlphaColor as its alpha. A selection color replaces it whole,
      // including its own alpha, and Selected wins over SelectedAux.
      Color drawingColor = Color.FromArgb(this.AlphaColor, this.Color);
      if (this.GraphicObject.Selected)
        drawingColor = selectionColor;
      else if (this.GraphicObject.SelectedAux)
        drawingColor = selectionColorAux;
      if (this.PointCloud != null)
        this.PointCloud.Color = drawingColor;
      GL.Color4(drawingColor);
      GL.LineWidth(this.Thickness);
      // In ListMode.Compile the calls below are recorded without being executed. After that, only
      // CallList runs, so the child lists are not walked again.
      if (this.listId == 0)
      {
        if (createList)
        {
          this.listId = GL.GenLists(1);
          GL.NewList(this.listId, ListMode.Compile);
        }
        foreach (CPVertexCollectionGL item in this.VectorLineList)
          item.Draw();
        foreach (CPSymbolGL item in this.VectorSymbolList)
          item.Draw();
        foreach (CPMarkGL item in this.MarkList)
          item.Draw();
        foreach (var glObject in this.glGroupObjects)
          glObject.Draw(pixelSize, selectionColor, selectionColorAux, false);
        if (createList)
          GL.EndList();
      }
      else
        GL.CallList(this.listId);
      // Blend is switched off only on this path, because the point cloud path returns before it
      // was enabled.
      GL.Disable(EnableCap.Blend);
    }
    /// <summary>
    /// On each call this resets the cloud's per-vertex colors and sets a magenta fallback mesh
    /// color, then reads the object's color value. A Color becomes the single mesh color, and any
    /// other non-null value is cast to a byte multi-list of vertex colors. Mesh and point
    /// visibility change only when their values are present.
    /// </summary>
    public void DrawPointCloud(float pixelSize)
    {
      object pointCloudColorArrayObj = this.GraphicObject.GetValue(GraphicValueType.PointCloudColorArray);
      this.PointCloud.VertexColors = null;
      this.PointCloud.MeshColor = Color.Magenta;
      if (pointCloudColorArrayObj != null)
      {
        if (pointCloudColorArrayObj is Color)
          this.PointCloud.MeshColor = (Color)pointCloudColorArrayObj;
        else
          this.PointCloud.VertexColors = (SysaNix.CPMultiList<byte>)pointCloudColorArrayObj;
      }
      pointCloudColorArrayObj = this.GraphicObject.GetValue(GraphicValueType.MeshVisible);
      if (pointCloudColorArrayObj != null)
        this.PointCloud.ShowMesh = Convert.ToBoolean(pointCloudColorArrayObj);
      pointCloudColorArrayObj = this.GraphicObject.GetValue(GraphicValueType.PointCloudVisible);
      if (pointCloudColorArrayObj != null)
        this.PointCloud.ShowPoints = Convert.ToBoolean(pointCloudColorArrayObj);
      this.PointCloud.Draw(pixelSize, this.AlphaColor);
    }
    /// <summary>
    /// The value DrawSelection returns, plus one, becomes the next starting value, so successive
    /// calls chain their color ranges through the ref parameter.
    /// </summary>
    public void DrawPointCloudSelection(float pixelSize, ref uint firstColor)
    {
      uint nColors = this.PointCloud.DrawSelection(firstColor, pixelSize);
      firstColor = nColors + 1;
    }
    public bool IsPointCloud()
    {
      return this.PointCloud != null;
    }
    public void ClearGroup()
    {
      this.glGroupObjects.Clear();
    }
    public void AddGroupObject(CPObjectGL glObject)
    {
      // Marks the child as grouped so it draws through this object even when hidden. A child added
      // twice is drawn twice.
      glObject.group = true;
      this.glGroupObjects.Add(glObject);
    }
    internal bool HasTexture()
    {
      // True both while a bitmap is waiting for upload and after the upload has set a texture id.
      return this.TextureImage != null || this.IdTexture != -1;
    }
    /// <summary>
    /// Uploads the pending bitmap once. Any old texture is deleted, and the bitmap is locked as
    /// 32-bit ARGB and sent as BGRA bytes, which is the byte order of that format in memory. The
    /// bitmap reference is then cleared, so later calls return early and keep the existing texture.
    /// </summary>
    internal void CreateTexture()
    {
      if (this.TextureImage == null)
        return;
      if (this.IdTexture != -1)
      {
        GL.DeleteTexture(this.IdTexture);
        this.IdTexture = -1;
      }
      this.IdTexture = GL.GenTexture();
      GL.BindTexture(TextureTarget.Texture2D, this.IdTexture);
      var data = this.TextureImage.LockBits(new Rectangle(0, 0, this.TextureImage.Width, this.TextureImage.Height),
          System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
      GL.TexImage2D(TextureTarget.Texture2D, 0, PixelInternalFormat.Rgba, data.Width, data.Height, 0,
          OpenTK.Graphics.OpenGL.PixelFormat.Bgra, PixelType.UnsignedByte, data.Scan0);
      GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMinFilter, (int)TextureMinFilter.Linear);
      GL.TexParameter(TextureTarget.Texture2D, TextureParameterName.TextureMagFilter, (int)TextureMagFilter.Linear);
      this.TextureImage.UnlockBits(data);
      this.TextureImage = null;
    }
    public void DrawTexture()
    {
      this.CreateTexture();
      if (this.IdTexture == -1)
        return;
      GL.TexEnv(TextureEnvTarget.TextureEnv, TextureEnvParameter.TextureEnvMode, (float)TextureEnvMode.Modulate);
      GL.PolygonMode(MaterialFace.FrontAndBack, PolygonMode.Fill);
      GL.Disable(EnableCap.CullFace);
      GL.Enable(EnableCap.Texture2D);
      GL.Enable(EnableCap.Blend);
      // TextureAlpha is read as a percentage with a default of 100, so a value of 50 gives an
      // alpha of 0.5.
      float textureAplha = 100;
      var obj = this.GraphicObject.GetValue(GraphicValueType.TextureAlpha);
      if (obj != null)
        textureAplha = Convert.ToSingle(obj);
      GL.Color4(255.0, 255.0, 255.0, textureAplha / 100.0);
      GL.BlendFunc(BlendingFactorSrc.SrcAlpha, BlendingFactorDest.OneMinusSrcAlpha);
      GL.BindTexture(TextureTarget.Texture2D, this.IdTexture);
      // The quad's corners are the first twelve coordinates of the first line collection, taken as
      // four x,y,z triples with texture corners (0,1), (1,1), (1,0) and (0,0). That collection
      // must therefore exist and hold at least twelve values.
      GL.Begin(BeginMode.Quads);
      GL.TexCoord2(0, 1); GL.Vertex3(this.VectorLineList[0].Vertices[0], this.VectorLineList[0].Vertices[1], this.VectorLineList[0].Vertices[2]);
      GL.TexCoord2(1, 1); GL.Vertex3(this.VectorLineList[0].Vertices[3], this.VectorLineList[0].Vertices[4], this.VectorLineList[0].Vertices[5]);
      GL.TexCoord2(1, 0); GL.Vertex3(this.VectorLineList[0].Vertices[6], this.VectorLineList[0].Vertices[7], this.VectorLineList[0].Vertices[8]);
      GL.TexCoord2(0, 0); GL.Vertex3(this.VectorLineList[0].Vertices[9], this.VectorLineList[0].Vertices[10], this.VectorLineList[0].Vertices[11]);
      GL.End();
      GL.Disable(EnableCap.Texture2D);
      GL.Disable(EnableCap.Blend);
    }
  }
}
