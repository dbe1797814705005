/*
 * Wraps a Hashtable of profile data behind one settable property.
 */
using System.Collections;

public class HashedProfileData {
	public Hashtable PrivateData { get; set; }
}
