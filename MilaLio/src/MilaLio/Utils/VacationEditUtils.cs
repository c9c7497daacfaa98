using System.Windows.Controls;
using JalnoTro;
using System.Data.Entity;

namespace MilaLio.Utils
{
	/// <summary>
	/// Obaluje Vacation a je vracen jako vystup UI, do kteryho muze Rx / Pri vkladani volna
	/// </summary>
	public class vacationex
	{
		public JalnoTro.vacation vacation { get; set; }

		/// <summary>
		/// Filled in by IntoVacation from the duty's day length for the saved dates and times.
		/// </summary>
		public double daycount { get; set; }

		/// <summary>
		/// Any value assigned here is discarded; the setter has no body and there is no getter.
		/// </summary>
		public JalnoTro.activity __activity { set { } }
	}

	/// <summary>
	/// Class containg util stuff for vacation edit controls.
	/// </summary>
	class VacationEditUtils
	{

	}

}
