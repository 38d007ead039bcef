namespace FlailRider {
	/// <summary>
	/// One value per pickup type; an ObjectPool and an Item are matched by it.
	/// </summary>
	public enum ItemTypes { None, Cash, BigCash, Clock, Speed, Freeze, BigFlail, Laser }
}
