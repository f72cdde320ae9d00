using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using InterLayer.Common.Statuses;
using Manager.Util;
using static InterLayer.InterLayer;

namespace Manager.Database
{
    /// <summary>
    /// The small image of a tree or table row: a structure object shows the icon of its object type
    /// (the catalogue's icon file, or a folder), a measurement, inspection or autotest shows a dot in
    /// the colour of its status.
    /// </summary>
    public static class StructureImageHelper
    {
        // Icons are read once per structure object id.
        private static readonly Dictionary<int, Bitmap> structureObjectImages = new Dictionary<int, Bitmap>();

        public static Bitmap GetImage(Type treeViewDataType, int objectId, GeneralStatus status = GeneralStatus.Nothing)
        {
            if (typeof(TVDStructureObject).IsAssignableFrom(treeViewDataType))
                return GetStructureObjectImage(objectId);
            return GetStatusImage(status);
        }

        private static Bitmap GetStructureObjectImage(int objectId)
        {
            lock (structureObjectImages)
            {
                if (!structureObjectImages.TryGetValue(objectId, out Bitmap image))
                {
                    image = LoadIcon(objectId) ?? Properties.Resources.Folder_16x16;
                    structureObjectImages[objectId] = image;
                }
                return image;
            }
        }

        /// <summary>
        /// The icon file of the object type, scaled to 16×16; null when the type has none or the
        /// file cannot be read.
        /// </summary>
        private static Bitmap LoadIcon(int objectId)
        {
            FileInfo iconFile = IntLayer.StructureObjects.GetById(objectId)?.Icon?.IconFile;
            if (iconFile == null || !iconFile.Exists)
                return null;
            try
            {
                using (var source = Image.FromFile(iconFile.FullName))
                    return new Bitmap(source, new Size(16, 16));
            }
            catch (Exception ex)
            {
                MLogger.WriteError("Can not read the icon " + iconFile.FullName, ex);
                return null;
            }
        }

        private static Bitmap GetStatusImage(GeneralStatus status)
        {
            switch (status)
            {
                case GeneralStatus.Pass:
                case GeneralStatus.OK:
                case GeneralStatus.Valid:
                    return ResourceDealer.Properties.Resources.dotGreen;
                case GeneralStatus.Fail:
                case GeneralStatus.Nok:
                case GeneralStatus.FAULT:
                case GeneralStatus.ERR:
                case GeneralStatus.Invalid:
                    return ResourceDealer.Properties.Resources.dotRed;
                case GeneralStatus.Ignored:
                case GeneralStatus.Skipped:
                    return ResourceDealer.Properties.Resources.dotBlue;
                default:
                    return ResourceDealer.Properties.Resources.dotEmpty;
            }
        }
    }
}
