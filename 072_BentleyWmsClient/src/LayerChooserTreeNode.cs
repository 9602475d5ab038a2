/*
 * Builds a tree node for one layer that mirrors the layer hierarchy. Populate adds a child node
 * for each sublayer, recursively. Each node shows the layer's title, and as its tooltip the
 * layer's abstract or, failing that, its keywords. The layer's style group is looked up through
 * the form that hosts the tree.
 */
using System;
using System.Windows.Forms;

namespace Bentley.WmsClient
   {
   class LayerChooserTreeNode : TreeNode
      {
      Layer m_layer;

      internal LayerChooserTreeNode(Layer layer)
         {
         m_layer = layer;
         this.Text = layer.Title;
         string abs = layer.Abstract;

         // Fallback: instead of nothing, show comma-separated list of keywords
         if(null == abs || 0 == abs.Length)
            abs = Utilities.GetCommaSeparatedString(layer.KeywordListArray);


         // When both the abstract and the keyword list are empty, the tooltip stays unset.
         if(false == (null == abs || 0 == abs.Length))
            this.ToolTipText = abs;
      }

      /// <summary>
      /// Yields null when the node is not in a TreeView or the tree is not on a MapDefinitionForm.
      /// Otherwise the lookup uses the layer name with a null style name.
      /// </summary>
      internal LayerStyleGroup LayerStyleGroup
         {
         get
            {
            TreeNode root = this;
            TreeNode parent = this.Parent;

            while (null != parent)
               {
               root = parent;
               parent = parent.Parent;
               }

            TreeView tv = root.TreeView;

            if (null == tv)
               return null;

            MapDefinitionForm form = tv.FindForm() as MapDefinitionForm;

            if (null == form)
               return null;

            LayerStyleGroup styleGroup = form.FindByLayerAndStyleNames (m_layer.Name, null);

            return styleGroup;
            }
         }

      internal Layer Layer
         {
         get { return m_layer; }
         }

      internal void InsertNode(TreeNodeCollection nodes, LayerChooserTreeNode node)
         {
         nodes.Insert(nodes.Count, node);
         }

      internal void Populate()
         {
         // Children are added only when the node has none yet, so a second call adds no
         // duplicates.
         if(null == this.FirstNode)
            {
            foreach (Layer subLayer in this.Layer.Layers)
               {
               LayerChooserTreeNode subNode = new LayerChooserTreeNode (subLayer);
               this.InsertNode (this.Nodes, subNode);

               subNode.Populate ();
               }
            }
         }
      }
   }
