using System.ComponentModel.DataAnnotations;

namespace JalnoTro
{
	/// <summary>
	/// Predek pro potomky s nazvem.
	/// Aby bylo mozne definovat tridu s metadaty pro validaci nazvu atd., musi se name uvest explicitne jako property (viz mise proc trida metadat MUSÍ mít <b>STEJNÉ</b> property):
	/// jinak by se dekorátory z metadat prostě ignoroval. 
	/// Pokud by mely mit i dekorátory a real class, pak by v defaultním ('dedupe') módu zase nefungovaly.
	/// </summary>
	internal class namedMetadataBase
	{
		/// <summary>
		/// AllowEmptyStrings makes only null fail here. An empty name passes this attribute.
		/// </summary>
		[Required(AllowEmptyStrings = true)]
		[Display(Name = "Název")]
		public string name;
	}
}
