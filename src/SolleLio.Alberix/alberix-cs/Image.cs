using System;
using System.Runtime.InteropServices;

namespace SolleLio.Alberix
{
    ///<summary>The latest image of each camera: width by height 8-bit pixels, row by row.</summary>
    public class Image
    {
        ///<summary>The images' width in pixels.</summary>
        public uint width;

        ///<summary>The images' height in pixels.</summary>
        public uint height;

        ///<summary>One buffer of width times height bytes per camera.</summary>
        public byte[][] images;

        ///<summary>Copies the images out of the SDK's memory.</summary>
        internal Image(in CImage cImage)
        {
            width = cImage.width;
            height = cImage.height;
            images = new byte[(int)cImage.numberOfImages][];
            for (int i = 0; i < images.Length; i++)
            {
                images[i] = new byte[width * height];
                Marshal.Copy(Marshal.ReadIntPtr(cImage.images, i * IntPtr.Size), images[i], 0, images[i].Length);
            }
        }
    }
}
