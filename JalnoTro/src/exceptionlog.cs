/*
 * Stores one logged exception: a message, a text, a computer name, a deployment flag and three
 * version strings, plus collections of inner exception records and execution records. The
 * constructor fills both collections with empty ObservableCollections, so a new object can be
 * enumerated at once, which completetext relies on. Identity for KeyEquals and GetKeyComparer is
 * id alone. completetext flattens the outer text and every inner record into one string.
 */
using Lantavex.Base;
using Lantavex.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace JalnoTro
{
	public class exceptionlog : BaseModel, IKeyEquatable<exceptionlog>, IComparableByKey<exceptionlog>
	{
		public exceptionlog()
		{
			// If a caller later sets innerexceptionlogs to null through its setter, completetext
			// throws when it calls Select.
			this.innerexceptionlogs = new System.Collections.ObjectModel.ObservableCollection<innerexceptionlog>();
			this.executioninfoes = new System.Collections.ObjectModel.ObservableCollection<executioninfo>();
		}
	
	    private int _id;
	    private DateTime _exdatetime;
	    private string _msg;
	    private string _exceptionlog1;
	    private string _computername;
	    private bool? _networkdeployed;
	    private string _assemblyversion;
	    private string _fileversion;
	    private string _productversion;
	    private ICollection<innerexceptionlog> _innerexceptionlogs;
	    private ICollection<executioninfo> _executioninfoes;

		public int id
		{
			get { return _id; }
			set { SetProperty(ref _id, value); }
		}
	
		public System.DateTime exdatetime
		{
			get { return _exdatetime; }
			set { SetProperty(ref _exdatetime, value); }
		}
	
		public string msg
		{
			get { return _msg; }
			set { SetProperty(ref _msg, value); }
		}
	
		public string exceptionlog1
		{
			get { return _exceptionlog1; }
			set { SetProperty(ref _exceptionlog1, value); }
		}
	
		public string computername
		{
			get { return _computername; }
			set { SetProperty(ref _computername, value); }
		}
	
		public bool? networkdeployed
		{
			get { return _networkdeployed; }
			set { SetProperty(ref _networkdeployed, value); }
		}
	
		public string assemblyversion
		{
			get { return _assemblyversion; }
			set { SetProperty(ref _assemblyversion, value); }
		}
	
		public string fileversion
		{
			get { return _fileversion; }
			set { SetProperty(ref _fileversion, value); }
		}
	
		public string productversion
		{
			get { return _productversion; }
			set { SetProperty(ref _productversion, value); }
		}

		public virtual ICollection<innerexceptionlog> innerexceptionlogs
		{
			get { return _innerexceptionlogs; }
			set { SetProperty(ref _innerexceptionlogs, value); }
		}

		public virtual ICollection<executioninfo> executioninfoes
		{
			get { return _executioninfoes; }
			set { SetProperty(ref _executioninfoes, value); }
		}

		/// <summary>
		/// Throws on a null other because it reads other.id directly.
		/// </summary>
		public bool KeyEquals(exceptionlog other)
		{
			return id == other.id;
		}

		public Expression<Func<exceptionlog, bool>> GetKeyComparer()
		{
			return other => id == other.id;
		}

		public string completetext
		{
			// Joins with Environment.NewLine: msg A, exceptionlog1 B and one inner record with C
			// and D give A, B, C and D on four lines. A null msg or text joins as empty, and inner
			// records appear in the collection's enumeration order.
			get { return string.Join(Environment.NewLine, new[] { msg + Environment.NewLine + exceptionlog1 }.Concat(innerexceptionlogs.Select(iel => iel.msg + Environment.NewLine + iel.exceptionlog))); }
		}
	}
}
