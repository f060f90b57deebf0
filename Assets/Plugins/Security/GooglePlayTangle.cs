using System;

namespace UnityEngine.Purchasing.Security {
    public class GooglePlayTangle
    {
        /// <summary>
        /// Decoded once, when the class is first used.
        /// </summary>
        private static byte[] data = System.Convert.FromBase64String("FUIefuoBHP5UoHBSAVk+AfQmPmHXgl6L29A4lgsnod5scUTWhKI1GLUkGPB6z/o20x1waelwzxlwx6XEvcuy+8pye4D7H2fzk1u+edwMxHyUdM4E1c2Um7QGgMWGjYU1ZDlqvt6xqyetgGuAiUKB22JkHJs6okn6HA/4n/2IKazpoM2B4FbshU0G06rqm/KwDVK1fyON6C+5/qZEj2pZyG096tVIUBSUtVwNCfxgcp0vHzWhBrQ3FAY7MD8csH6wwTs3NzczNjWTNOB3hkYLAXk/NxseZZ5LxGx5anUPDXr0MR/eDY94MnaVW4ZopAW9tDc5Nga0Nzw0tDc3NocS7MRINVdcRo0vU/uRf5pf243TuBvdX6tUp1y6MmOnG6zsNzQ1NzY3");
        private static int[] order = new int[] { 3,9,8,5,10,7,10,12,13,12,13,13,12,13,14 };
        private static int key = 54;

        public static byte[] Data() {
            return Obfuscator.DeObfuscate(data, order, key);
        }
    }
}
