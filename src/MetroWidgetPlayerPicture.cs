public enum PictureSize {
	big
}

/// <summary>
/// A player's picture. The social networks give no pictures here, so a player shows the default
/// picture of its size, and a player not known yet the unknown one.
/// </summary>
public static class MetroWidgetPlayerPicture {

	public static MetroIcon Create(User user, float scale, PictureSize size) {
		return MetroIcon.Create(((user == null) ? "MenuSprite/pictureUnknown_" : "MenuSprite/picture_") + size, scale);
	}
}
