namespace GirlFriendCommon
{
	/// <summary>
	/// ソートの順番
	/// </summary>
	public enum SortOrder
	{
		/// <summary>
		/// ソート順昇順
		/// </summary>
		Ascending = 0,

		/// <summary>
		/// 降順
		/// </summary>
		Descending,

		/// <summary>
		/// なし。ソートしない
		/// </summary>
		None,
	}
}
