// Stand-in for the host program C API: the raster engine's native record RasterAttachAgenda, the list of raster
// attachment items the attach dialogs show (a block of count items).
namespace Bentley.Ustn.Raster
{
    public unsafe struct RasterAttachAgenda
    {
        public RasterAttachItem* items;
        public uint count;

        public uint GetAttachItemCount () { return count; }

        public RasterAttachItem* GetAttachItemP (uint index) { return index < count ? items + index : null; }

        /// <summary>Takes the item out of the list; the ones after it move down one place.</summary>
        public void RemoveAttachment (uint index)
        {
            if (index >= count)
                return;
            for (uint i = index; i + 1 < count; i++)
                items[i] = items[i + 1];
            count--;
        }
    }
}
