// Stand-in for DevExpress WinForms: image collections (bitmaps and SVG images) used by menus and trees.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly ImageList _list = new ImageList();

        public ImageCollection()
        {
        }

        public ImageCollection(IContainer container)
        {
            container?.Add(this);
        }

        public ImageCollectionImages Images => new ImageCollectionImages(_list);

        public Size ImageSize
        {
            get { return _list.ImageSize; }
            set { _list.ImageSize = value; }
        }

        // Images a designer streams in from resources; a missing resource leaves the collection empty.
        public ImageCollectionStreamer ImageStream
        {
            get { return new ImageCollectionStreamer(this); }
            set
            {
                if (value?.Images == null)
                {
                    return;
                }
                foreach (Image image in value.Images)
                {
                    _list.Images.Add(image);
                }
            }
        }

        public ImageList ImageList => _list;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _list.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    // The images of an image collection; naming an image the collection does not hold yet adds a blank placeholder for it.
    public class ImageCollectionImages : IEnumerable<Image>
    {
        private readonly ImageList _list;

        public ImageCollectionImages(ImageList list)
        {
            _list = list;
        }

        public int Count => _list.Images.Count;

        public Image this[int index] => _list.Images[index];

        public void Add(Image image)
        {
            _list.Images.Add(image);
        }

        public void SetKeyName(int index, string name)
        {
            while (_list.Images.Count <= index)
            {
                _list.Images.Add(new Bitmap(_list.ImageSize.Width, _list.ImageSize.Height));
            }
            _list.Images.SetKeyName(index, name);
        }

        public IEnumerator<Image> GetEnumerator()
        {
            foreach (Image image in _list.Images)
            {
                yield return image;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    [Serializable]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(ImageCollection owner)
        {
            Images = new List<Image>();
            if (owner != null)
            {
                foreach (Image image in owner.Images)
                {
                    Images.Add(image);
                }
            }
        }

        public List<Image> Images { get; }
    }

    public class SvgImageCollection : Component
    {
        private readonly Dictionary<string, Svg.SvgImage> _images = new Dictionary<string, Svg.SvgImage>();
        private readonly List<string> _keys = new List<string>();

        public SvgImageCollection()
        {
        }

        public SvgImageCollection(IContainer container)
        {
            container?.Add(this);
        }

        public Size ImageSize { get; set; } = new Size(16, 16);

        public int Count => _keys.Count;

        public Svg.SvgImage this[int index] => _images[_keys[index]];

        public Svg.SvgImage this[string key] => _images.TryGetValue(key, out var image) ? image : null;

        public void Add(string key, Svg.SvgImage image)
        {
            if (!_images.ContainsKey(key))
            {
                _keys.Add(key);
            }
            _images[key] = image;
        }
    }
}
