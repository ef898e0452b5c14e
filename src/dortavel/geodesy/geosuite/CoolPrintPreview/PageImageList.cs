/*
 * Keeps print preview pages as byte arrays rather than live Image objects. Add and the indexer
 * setter record each image into an in-memory EMF metafile, or store PNG bytes when no metafile
 * bytes are recorded. The getter decodes a new Image from the stored bytes on every read.
 */
using System;
using System.Collections.Generic;

namespace dortavel.geodesy.geosuite.CoolPrintPreview {
    class PageImageList {
        public void Clear() {
            _list.Clear();
        }

        public int Count {
            get { return _list.Count; }
        }

        public void Add(System.Drawing.Image img) {
            _list.Add(GetBytes(img));
            // The bytes hold a full copy, so Add disposes the image it was given; the indexer
            // setter leaves disposal to the caller.
            img.Dispose();
        }

        public System.Drawing.Image this[int index]{
            get {
                // Each read decodes a separate Image, so repeated reads of one page return
                // distinct objects that the caller owns.
                return GetImage(_list[index]);
            }
            set {
                _list[index] = GetBytes(value);
            }
        }

        List<Byte[]> _list = new List<byte[]>();

        Byte[] GetBytes(System.Drawing.Image img) {
            using (System.IO.MemoryStream memStream = new System.IO.MemoryStream())
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(IntPtr.Zero))
            {
                // /requires GDI+
                System.Drawing.Rectangle rectangle = new System.Drawing.Rectangle(0, 0, img.Width, img.Height);

                // The screen device context is the metafile's reference DC and is released only
                // after the metafile and its Graphics are disposed.
                IntPtr ptrHdc = g.GetHdc();

                using (System.Drawing.Imaging.Metafile metafile = new System.Drawing.Imaging.Metafile(memStream, ptrHdc, rectangle, System.Drawing.Imaging.MetafileFrameUnit.Pixel, System.Drawing.Imaging.EmfType.EmfOnly))
                {
                    using (System.Drawing.Graphics gMetaFile = System.Drawing.Graphics.FromImage(metafile))
                    {
                        // /ensure we are in pixels, to match the metafile dimensions
                        gMetaFile.PageUnit = System.Drawing.GraphicsUnit.Pixel;

                        gMetaFile.DrawImage(img, rectangle);
                    }
                }
                memStream.Flush();
                g.ReleaseHdc(ptrHdc);

                // return the metafile bytes to the caller
                if (memStream.Length > 0) {
                    return memStream.ToArray();
                }
                // libgdiplus (Mono) records no metafile: the page is kept as a PNG instead
                using (System.IO.MemoryStream pngStream = new System.IO.MemoryStream()) {
                    img.Save(pngStream, System.Drawing.Imaging.ImageFormat.Png);
                    return pngStream.ToArray();
                }
            }
        }

        System.Drawing.Image GetImage(Byte[] data) {
            // The MemoryStream is left open because GDI+ needs the stream to stay alive for as
            // long as the Image exists.
            return System.Drawing.Image.FromStream(new System.IO.MemoryStream(data));
        }
    }
}
