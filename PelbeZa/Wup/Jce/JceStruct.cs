/*
 * Base for Jce types: each subclass writes and reads its own fields through the streams, and can
 * optionally print itself.
 */
using System.Text;
using Wup.Jce;

namespace Wup.Jce {
    public abstract class JceStruct {
        public static int JCE_MAX_STRING_LENGTH = 104857600;
        public abstract void WriteTo(JceOutputStream _os);
        public abstract void ReadFrom(JceInputStream _is);
        public virtual void Display(System.Text.StringBuilder sb, int level)
        {
        }
    }
}
