/*
 * Pairs a fixed integer ID with a byte-array payload. The one-argument constructor leaves Data
 * null, and Data can be set afterwards.
 */
using System;

namespace CPGraphic.Document
{
    public class ModelIOEventArgs : EventArgs
    {
        public int ID { get; private set; }
        public byte[] Data { get; set; }

        public ModelIOEventArgs(int id)
        {
            this.ID = id;
            this.Data = null;
        }

        public ModelIOEventArgs(int id, byte[] data)
        {
            this.ID = id;
            this.Data = data;
        }
    }
}
