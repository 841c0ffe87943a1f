/*
 * Records one ZIP package produced by a download request, with its paths and file count.
 */
namespace Common.src.Model.Certificados
{
    public class ZIPWSSATModel
    {
        public int IdZIPWSSAT { get; set; } = 0;
        public string UUID { get; set; }
        public string PathZIP { get; set; }
        public string UUIDZIP { get; set; }
        public string PathZIPFull { get; set; }
        public int Total { get; set; } = 0;
        /// <summary>
        /// Two instances are equal when both UUID and UUIDZIP match; IdZIPWSSAT, the paths and
        /// Total are ignored, so hashed collections treat records with those two values alike as
        /// one.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is ZIPWSSATModel))
                return false;

            ZIPWSSATModel i = (ZIPWSSATModel)obj;
            return i.UUID == this.UUID && i.UUIDZIP == UUIDZIP;
        }

        /// <summary>
        /// Hashes the "UUID|UUIDZIP" string so that equal objects hash alike; for example, UUID "a"
        /// with UUIDZIP "b" hashes "a|b".
        /// </summary>
        public override int GetHashCode()
        {
            return string.Format("{0}|{1}", this.UUID, UUIDZIP).GetHashCode();
        }
    }
}
