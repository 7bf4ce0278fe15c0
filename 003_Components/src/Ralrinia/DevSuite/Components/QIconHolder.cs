/*
 * Holds an icon that may be set directly or loaded from a named resource, plus a fallback default
 * icon given at construction; ActualIcon yields the set icon or else the default. Setting Icon or
 * IconResource clears the other's link. LoadedFromResource and ShouldSerializeIcon let a designer
 * store a directly set icon but not one that came from a resource. SetIconSize replaces whichever
 * icon is in use with a resized copy and remembers the size to skip repeat work.
 */
namespace  Ralrinia.DevSuite.Components
    {
    internal class QIconHolder: System.ICloneable
        {
        private System.Drawing.Icon defaultIcon;
        private System.Drawing.Icon icon;
        private string iconResource;
        /// <summary>
        /// Size last produced by SetIconSize. It is reset to Empty whenever the icon source
        /// changes, so the next SetIconSize call resizes again.
        /// </summary>
        private System.Drawing.Size iconSize;
        private bool loadedFromResource;
        
        public QIconHolder()
            {

            }

        public QIconHolder(System.Drawing.Icon icon)
            {
            this.defaultIcon = icon;
            }

        public bool ShouldSerializeIcon()
            {
            return(this.icon != null && !this.loadedFromResource);
            }

        public object Clone()
            {
            return QCloneHelper.CloneObject(this);
            }
        
        public void ResetIcon()
            {
            // As assigning null: ActualIcon falls back to the default icon after this, and the
            // resource link and the cached size are cleared.
            this.Icon = null;
            }

        public System.Drawing.Icon Icon
            {
            get
                {
                return this.icon;
                }
                
            set
                {
                this.icon = value;

                this.loadedFromResource = false;

                this.iconResource = null;

                this.iconSize = System.Drawing.Size.Empty;

                }
            }

        public System.Drawing.Icon DefaultIcon
            {
            get
                {
                return this.defaultIcon;
                }
            }

        public string IconResource
            {
            get
                {
                return this.iconResource;
                }
                
            set
                {
                // Assigning the same resource name again does not reload. Any different name, null
                // included, is passed to QResourceHelper.LoadIcon, and the result replaces the
                // icon.
                if(this.iconResource != value)
                    {
                    this.iconResource = value;

                    this.loadedFromResource = true;

                    this.icon = QResourceHelper.LoadIcon(this.iconResource);

                    this.iconSize = System.Drawing.Size.Empty;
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
        /// Resizes the icon in use (the set icon first, otherwise the default) by building a new
        /// Icon of the requested size from it. It skips the work when the size matches the cached
        /// size or the icon's own size. It returns the requested size either way, or Size.Empty
        /// when there is no icon. Example: a 32x32 icon and size 16x16 give a new 16x16 icon and
        /// cache 16x16; a second call with 16x16 does nothing.
        /// </summary>
        public System.Drawing.Size SetIconSize(System.Drawing.Size size)
            {
            if(this.icon != null)
                {
                if(this.iconSize != size && this.icon.Size != size)
                    {
                    this.icon = new System.Drawing.Icon(this.icon, size);
                    this.iconSize = size;
                    }
                }
            else if(this.defaultIcon != null)
                {
                if(this.iconSize != size && this.defaultIcon.Size != size)
                    {
                    this.defaultIcon = new System.Drawing.Icon(this.defaultIcon, size);
                    this.iconSize = size;
                    }
                }
            else
                {
                return System.Drawing.Size.Empty;
                }

            return size;
            }
        
        public System.Drawing.Icon ActualIcon
            {
            get
                {
                if(this.icon == null)
                    {
                    return this.defaultIcon;
                    }
                else
                    {
                    return this.icon;
                    }
                }
            }
        }
    }
