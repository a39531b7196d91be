/*
 * A code and name pair that matches other items by code alone and uses both as its display text.
 */
namespace RAASADMobile.Forms
{
    class ComboCIDItem
    {
        public string codCid;
        public string nomeCid;

        public override bool Equals(object obj)
        {
            if (obj is ComboCIDItem)
            {
                ComboCIDItem rh = (ComboCIDItem)obj;
                // Names are ignored, so equality agrees with GetHashCode.
                return this.codCid == rh.codCid;
            }
            else
                return false;
        }

        public override int GetHashCode()
        {
            return this.codCid.GetHashCode();
        }

        public override string ToString()
        {
            // Code "A01" with name "X" gives "A01  -  X".
            return this.codCid + "  -  " + this.nomeCid;
        }

    }
}
