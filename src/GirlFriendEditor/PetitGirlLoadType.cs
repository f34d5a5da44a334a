namespace GirlFriendEditor
{
	/// <summary>
	/// 助っ人データの読み込んでくる種類
	/// </summary>
	public enum PetitGirlLoadType
	{
		/// <summary>
		/// 攻撃側
		/// </summary>
		Own = 0,

		/// <summary>
		/// 防御側
		/// </summary>
		Opposite,
	}
}
