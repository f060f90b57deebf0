// Stand-in for Unity IAP's Obfuscator (UnityEngine.Purchasing.Security), which is not served here.
namespace UnityEngine.Purchasing.Security
{
	public static class Obfuscator
	{
		const int SLICE = 20;

		// Obfuscation swapped slice i with slice order[i] for i = 0, 1, ... and XORed every byte with key.
		public static byte[] DeObfuscate(byte[] data, int[] order, int key)
		{
			byte[] result = (byte[])data.Clone();
			for(int i = order.Length - 1; i >= 0; i--)
			{
				int a = i * SLICE, b = order[i] * SLICE;
				int length = System.Math.Min(System.Math.Min(SLICE, result.Length - a), result.Length - b);
				for(int j = 0; j < length; j++)
				{
					byte swap = result[a + j];
					result[a + j] = result[b + j];
					result[b + j] = swap;
				}
			}
			for(int i = 0; i < result.Length; i++) result[i] = (byte)(result[i] ^ key);
			return result;
		}
	}
}
