/*
 * Defines the addin entity, whose only property is name, which also serves as its key. KeyEquals
 * uses ordinal, case-sensitive string ==, so "A" and "a" differ.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Lantavex.Entity;

namespace JalnoTro
{
	public class addin : BaseModel, IKeyEquatable<addin>
	{
		private String _name;

		public String name
		{
			get { return _name; }
			set { SetProperty(ref _name, value, nameof(name)); }
		}

		public bool KeyEquals(addin other)
		{
			return this.name == other.name;
		}

		public System.Linq.Expressions.Expression<Func<addin, bool>> GetKeyComparer()
		{
			return (other) => this.name == other.name;
		}
	}
}
