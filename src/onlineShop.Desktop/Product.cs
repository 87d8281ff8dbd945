using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Text.Json.Serialization;

namespace onlineShop
{
    public class Product
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Category { get; set; }
        public decimal Price { get; set; }
        public int Stock { get; set; }

        [JsonIgnore]
        public Image ProductImage { get; set; }

        [JsonIgnore]
        public Color BadgeColor { get; set; }

        /// <summary>
        /// The picture as PNG bytes, which System.Text.Json writes as base64; the stream stays
        /// open because the Image reads from it for as long as it lives.
        /// </summary>
        public byte[] ProductImagePng
        {
            get
            {
                if (ProductImage == null) return null;
                using (var ms = new MemoryStream())
                {
                    ProductImage.Save(ms, ImageFormat.Png);
                    return ms.ToArray();
                }
            }
            set { ProductImage = value == null ? null : Image.FromStream(new MemoryStream(value)); }
        }

        public int BadgeColorArgb
        {
            get { return BadgeColor.ToArgb(); }
            set { BadgeColor = Color.FromArgb(value); }
        }
    }
}
