// A plain stand-in for Boo.Lang: Boo's hash table is a Hashtable.
namespace Boo.Lang {
	public class Hash : System.Collections.Hashtable {
	}
}
