using System;

namespace UnityEngine.Purchasing.Security {
    public class AppleTangle
    {
        /// <summary>
        /// The Base64 text is decoded when the class is first used, so malformed text would fail
        /// then with a FormatException rather than on a later call.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("5u3iwW2jbRzm6uru7uvoaerq67ebh47LuYSEn8uoqtv1/Obb3dvf2Yxk41/LHCBHx8uEm13U6ttnXKgk2N2x24na4Nvi7ei+7+346b642vhDN5XJ3iHOPjLkPYA/Sc/I+hxKR/R6MPWsuwDuBrWSb8YA3Um8p74HrpX0p4C7fapiL5+J4PtoqmzYYWpc8FZ4qc/5wSzk9l2md7WII6Br/NbNjMth2IEc5mkkNQBIxBK4gbCP48Dt6u7u7Onq/fWDn5+bmNHExJzt6L725e/97//AO4Ksf53iFR+AZs8JADpcmzTkrgrMIRqGkwYMXvz8fnWR50+sYLA//dzYIC/kpiX/gjpa27MHse/ZZ4NYZPY1jpgUjLWOV8uKhY/LiI6Zn4KNgoiKn4KEhcubxatNHKymlOO12/Tt6L72yO/z2/2Jh47LmJ+KhY+KmY/Ln46ZhpjLivRuaG7wctas3BlCcKtlxz9ae/kzIvKZHrblPpS0cBnO6FG+ZKa25hqCjYKIip+ChIXLqp6fg4SZgp+S2uwHltJoYLjLONMvWlRxpOGAFMAXnJzFipubh47FiISGxIqbm4eOiIqbh47LqI6Zn4KNgoiKn4KEhcuqnoeOy6KFiMXazdvP7ei+7+D49qqba//AO4Ksf53iFR+AZsWrTRysppRkmGqLLfCw4sR5WROvoxuL03X+HpmKiJ+CiI7LmJ+Kn46GjoWfmMXb7+346b642vjb+u3ovu/h+OGqm5vLhI3Ln4OOy5+DjoXLipubh4KIio/eyP6g/rL2WH8cHXd1JLtRKrO7zdvP7ei+7+D49qqbm4eOy6iOmZ+R22nqndvl7ei+9uTq6hTv7+jp6suoqttp6snb5u3iwW2jbRzm6urqYPJiNRKghx7sQMnb6QPz1RO74jiyTO7il/yrvfr1nzhcYMjQrEg+hMFto20c5urq7u7r24na4Nvi7ei+QEiaeay4vipExKpYExAImyYNSKft2+Tt6L72+OrqFO/u2+jq6hTb9t1yp8aTXAZncDcYnHAZnTmc26Qq22nvUNtp6EhL6Onq6enq6dvm7eKFj8uIhIWPgp+ChIWYy4SNy56YjuO122nq+u3ovvbL72nq49tp6u/bx8uIjpmfgo2CiIqfjsubhIeCiJJVH5hwBTmP5CCSpN8zSdUSkxSAI5+CjYKIip+Oy4mSy4qFksubipmf7uvoaerk69tp6uHpaerq6w96QuLE22oo7ePA7eru7uzp6dtqXfFqWKIznXTY/45KnH8ixuno6uvqSGnqlKpDcxI6IY13z4D6O0hQD/DBKPTe2drf29jdsfzm2N7b2dvS2drf2+R21hjAosPxIxUlXlLlMrX3PSDW2/rt6L7v4fjhqpubh47LooWIxdqfg4SZgp+S2v3b/+3ovu/o+Oaqm17RRh/k5et54FrK/cWfPtfmMIn9uY6HgoqFiI7LhIXLn4OCmMuIjpkriNicHNHsx70AMeTK5TFRmPKkXjLdlCpsvjJMclLZqRAzPpp1lUq5ksuKmJieho6Yy4qIiI6bn4qFiI792//t6L7v6Pjmqpubh47LuYSEn2nq6+3iwW2jbRyIj+7q22oZ28Htu0FhPjEPFzvi7Nxbnp7K");
        private static int[] order = new int[] { 47,6,21,8,54,15,25,59,56,35,30,53,18,26,45,31,42,49,19,53,51,36,54,56,32,55,46,36,41,51,30,41,46,42,52,55,46,51,48,47,43,42,44,50,47,45,51,51,49,59,54,55,55,56,59,57,58,59,58,59,60 };
        private static int key = 235;

        public static byte[] Data() {
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
