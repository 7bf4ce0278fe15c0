/*
 * Holds an image that may be set directly or loaded from a named resource, with a default image
 * given at construction as the fallback for ActualImage. Setting Image clears the resource link,
 * and setting ImageResource to a new name loads it and marks it as coming from a resource.
 * ShouldSerializeImage reports only a directly set image, so only that counts as needing
 * serialization.
 */
namespace  Ralrinia.DevSuite.Components
    {
    internal class QImageHolder: System.ICloneable
        {
        private System.Drawing.Image defaultImage;
        private System.Drawing.Image image;
        private string imageResource;
        private bool loadedFromResource;
        
        public QImageHolder()
            {

            }

        public QImageHolder(System.Drawing.Image image)
            {
            this.defaultImage = image;
            }

        public bool ShouldSerializeImage()
            {
            return(this.image != null && !this.loadedFromResource);
            }

        public object Clone()
            {
            return QCloneHelper.CloneObject(this);
            }
        
        public void ResetImage()
            {
            // As assigning null, which also clears the resource link.
            this.Image = null;
            }

        public System.Drawing.Image Image
            {
            get
                {
                return this.image;
                }
                
            set
                {
                this.image = value;

                this.loadedFromResource = false;
                
                this.imageResource = null;
                }
            }

        public string ImageResource
            {
            get
                {
                return this.imageResource;
                }
                
            set
                {
                // The same name again is ignored, so the image is not reloaded. Any other name,
                // null included, goes to QResourceHelper.LoadImage and sets LoadedFromResource.
                if(this.imageResource != value)
                    {
                    this.imageResource = value;

                    this.loadedFromResource = true;

                    this.image = QResourceHelper.LoadImage(this.imageResource);
                    }

                }
            }

        public bool LoadedFromResource
            {
            get
                {
                return loadedFromResource;
                }
            }
        
        /// <summary>
        /// Returns the set or loaded image, falling back to the default image while that is null,
        /// as after ResetImage.
        /// </summary>
        public System.Drawing.Image ActualImage
            {
            get
                {
                if(this.image == null)
                    {
                    return this.defaultImage;
                    }
                else
                    {
                    return this.image;
                    }
                }
            }
        }
    }
