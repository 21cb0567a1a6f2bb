/*
 * Maps an application's image row onto an ImageEntityWithThumbnail subclass, keyed by its own id
 * and tied to one application through ApplicationId, which it reports as the medium id.
 */
using EltaVik.Entities;
using Conversions = ZalraVia.Conversions;

namespace LicensingAPI_Logic.Entities
{
    public class ApplicationImage : ImageEntityWithThumbnail
    {
        /// <summary>
        /// These three static fields are shared by every instance and can be reassigned, so a
        /// change made anywhere applies to all ApplicationImage objects at once.
        /// </summary>
        public static int _MaxWidth = 260;
        public static int _MaxByteSize = 2000000;
        public static bool _DoResize = true;

        public ApplicationImage()
        {
            
        }

        public int ApplicationImageId { get; set; }
        public int ApplicationId { get; set; }
        
        public override string GetId() => ApplicationImageId.ToString();
        public override int GetMediumId() => ApplicationId;

        public override void SetId(int id)
        {
            ApplicationImageId = id;
        }

        public new static ApplicationImage GetObjByDataReader(System.Data.IDataReader dr)
        {
            var obj = new ApplicationImage();
            obj.ApplicationImageId = Conversions.Extensions.ToInt(dr["ApplicationImageId"]);
            obj.ApplicationId = Conversions.Extensions.ToInt(dr["ApplicationId"]);
            
            SetObjByDataReader(dr, obj);
            
            return obj;
        }
    }
}
