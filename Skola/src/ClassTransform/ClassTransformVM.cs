/*
 * Drives the class transformation screen. It loads teams and person groups from a database context
 * and proposes a new name for each group, with the group's number raised by one. On command it
 * applies the chosen moves and removals. Refresh replaces the shared context and rebuilds the
 * proposals through TryResolveTransforms. doTransform confirms with the user, backs up the
 * database and passes the definitions that GetTransformDefs yields lazily to the context; it then
 * closes or refreshes related documents and calls Refresh again. The context lives until the next
 * Refresh or until Dispose.
 */
using JalnoTro;
using Lantavex.UI;
using Lantavex.UI.Desktop;
using Lantavex.UI.Generic;
using Csbehere.Modules.Persongroups;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;

namespace Skola.ClassTransform
{
	public sealed class ClassTransformVM : BaseModel, IHasContextButtons, IDisposable
	{
		#region data
		private IEnumerable<ClassAndTransform> _classes;
		private IEnumerable<persongroup> _allClasses;
		private IEnumerable<team> _allTeams;
		private RelayCommand<object> _transformCommand;
		private RelayCommand<object> _refreshCommand;
		private CsbehereDbContext _dbctx;
		/// <summary>
		/// Highest class number that can still be incremented; a group numbered 9 or more is
		/// proposed for removal instead.
		/// </summary>
		const int CLASS_MAX_NO = 9;

		public static Dictionary<TransformType, string> TransformTypeDecorator
		{
			get { return _transformTypeDecorator; }
		}

		/// <summary>
		/// Display labels for the three transform types.
		/// </summary>
		private static Dictionary<TransformType, string> _transformTypeDecorator = new Dictionary<TransformType, string>
		{
			{TransformType.NoTransform, "beze změny" },
			{TransformType.Move,"na třídu" },
			{TransformType.Remove,"vyřadit" },

		};

		public IEnumerable<ClassAndTransform> Classes
		{
			get { return _classes; }
			set
			{
				SetProperty(ref _classes, value, "Classes");
			}
		}

		public IEnumerable<persongroup> AllClasses
		{
			get { return _allClasses; }
			set
			{
				SetProperty(ref _allClasses, value, "AllClasses");
			}
		}
		public IEnumerable<team> AllTeams
		{
			get { return _allTeams; }
			set
			{
				SetProperty(ref _allTeams, value, "AllTeams");
			}
		}

		#endregion data


		/// <summary>
		/// Postupně incrementuje třídy
		/// </summary>
		#region Commands
		public RelayCommand<object> TransformCommand
		{
			get
			{
				// The command is created on first access and reused afterwards.
				return _transformCommand ??
					(_transformCommand = new RelayCommand<object>(o =>
					{
						doTransform();
					}));
			}
		}

		public RelayCommand<object> RefreshCommand
		{
			get
			{
				return _refreshCommand ??
					(_refreshCommand = new RelayCommand<object>(o => { Refresh(); }));
			}
		}
		private List<ButtonData> _contextButtons;
		#endregion Commands


		#region ctor a zasobovací metody
		public string TabTitle
		{
			get { return "Transformace tříd"; }
		}

		public ClassTransformVM()
		{
			Refresh();
		}

		void Refresh()
		{
			// A new context is created on each refresh, and the previous one is released first.
			_dbctx?.Dispose();
			_dbctx = new CsbehereDbContext();
			AllTeams = _dbctx.teams.OrderBy(t => t.name).ToList();
			AllClasses = _dbctx.persongroups.OrderBy(pg => pg.name).ToList();
			// Placeholder list with every group unchanged; TryResolveTransforms replaces it right
			// after.
			Classes = _allClasses.Select(pg => new ClassAndTransform
			{
				OriginalClass = pg,
				TransformType = TransformType.NoTransform
			});
			TryResolveTransforms();
		}

		/// <summary>
		/// Splits a name into a non-digit prefix, an optional run of digits and the rest; for
		/// example "2.A" gives "", "2" and ".A", and "Class 10B" gives "Class ", "10" and "B".
		/// </summary>
		private Regex r = new Regex(@"(\D*)(\d+)?(.*)?");
		/// <summary>
		/// Returns the name with its first number raised by one, or null when that number is
		/// already CLASS_MAX_NO or more, or the name unchanged when it has no number; for example
		/// "3B" gives "4B" and "9B" gives null.
		/// </summary>
		string incrementClassNumber(string name)
		{
			Match m = r.Match(name);
			int no = -1;
			// Group 2 is empty when no digits follow the prefix, so the parse fails and the name
			// is kept.
			if (int.TryParse(m.Groups[2].Value, out no))
			{
				if (no < CLASS_MAX_NO)
				{
					return m.Groups[1].Value + (no + 1).ToString() + m.Groups[3].Value;
				}
				else
				{
					//vyčerpáno, končíme
					return null;
				}
			}
			else
			{
				return name;//bez čísla
			}

		}

		void TryResolveTransforms()
		{
			List<ClassAndTransform> newList = new List<ClassAndTransform>();
			foreach (persongroup pg in _allClasses)
			{
				ClassAndTransform cat = new ClassAndTransform { OriginalClass = pg };
				string newVal = incrementClassNumber(pg.name);
				cat.Class = newVal;
				// An unchanged name means no transform, a new name means a move to that name, and
				// null (number exhausted) means removal.
				cat.TransformType = newVal == pg.name ? TransformType.NoTransform : (cat.Class != null) ? TransformType.Move : TransformType.Remove;
				newList.Add(cat);
			}
			Classes = newList;
		}
		#endregion ctor a zasobovací metody

		#region handling

		/// <summary>
		/// Lazily yields one definition for each group that is moved or removed. Moved groups get
		/// the new name and no team. Removed groups get no new group and the given team id, which
		/// may be null. _classes is read only when the sequence is enumerated, so edits made in the
		/// list up to that point are included.
		/// </summary>
		private IEnumerable<CsbehereDbContext.transformclassdef> GetTransformDefs(int? teamidforremoved)
		{
			foreach (ClassAndTransform c in _classes)
			{
				switch(c.TransformType)
				{
					case TransformType.NoTransform: continue;
					case TransformType.Remove:
						yield return new CsbehereDbContext.transformclassdef()
						{
							persongroupid = c.OriginalClass.persongroupid,
							newpersongroup = null,
							newteamid = teamidforremoved
						};
						break;
					case TransformType.Move:
						yield return new CsbehereDbContext.transformclassdef()
						{
							persongroupid = c.OriginalClass.persongroupid,
							newpersongroup = c.Class,
							newteamid = null,
						};
						break;
					default:
						// Any other value stops the enumeration with an exception.
						throw new ApplicationException("bad transform type!");
				}
			}
		}

		private void doTransform()
		{
			//kontrola - třídy co nejsou v seznamu
			List<ClassAndTransform> noTransform = _classes.Where(c => c.TransformType == TransformType.NoTransform).ToList();
			// Cancelling here aborts before any dialog, backup or database change.
			if (noTransform.Any() && 
				MessageBox.Show($"Pozor, u {noTransform.Count} tříd není uvedena transformace, žáci zůstanou zařazeni nadále v původní třídě", "Potvrzení transformace", MessageBoxButton.OKCancel) != MessageBoxResult.OK)
			{
				return;
			}


			//dotazník/procházenka a backup
			TransfromConfirmDialog tcd = new TransfromConfirmDialog();
			// The team list is filled only when some group is removed, because the team applies
			// only to removed groups; only teams that do not require a group are offered.
			if (_classes.Any(c => c.TransformType == TransformType.Remove))
			{
				tcd.Teams = _dbctx.teams.Where(t2 => !t2.requiresgroup).OrderBy(t2 => t2.name).ToList();
			}
			if (tcd.ShowDialog() != true) return;

			// The backup is named from the database name, the version from the single globals row
			// and the current time, formatted as name_Vversion_yyyyMMdd_HHmmss; Single throws
			// unless exactly one globals row exists.
			_dbctx.BackupCurrentDatabase(string.Format("{0}_V{1}_{2:yyyyMMdd_HHmmss}", _dbctx.Database.Connection.Database, _dbctx.csbehereglobals.Single().dbversion, DateTime.Now));

			//provedení transformace
			_dbctx.TransformClasses(GetTransformDefs(tcd.MoveToTeam ? (int?)tcd.Team.teamid : (int?)null));

			//refresh aktivních dokumentů
			DocumentManager.CloseDocumentsByVM<ClassTransformVM>(_ => true);
			// Open person-group documents are closed as well, because their data no longer matches
			// after the transform.
			DocumentManager.CloseDocumentsByVM<PersonGroupVM>(_ => true);

			foreach (PersonGroupsVM pgVM in DocumentManager.GetDocumentsWithVMClass<PersonGroupsVM>())
			{
				pgVM.RefreshData();
			}

			// Rebuilds the proposals from the transformed data with a fresh context.
			Refresh();
		}

		#endregion handling

		#region IHasContextButtons
		public IEnumerable<ButtonData> ContextButtons
		{
			get
			{
				// The list is built once; F5 refreshes and Ctrl+S runs the transform.
				return _contextButtons ?? (_contextButtons = new List<ButtonData>
				{
					new ButtonData { Command = RefreshCommand, Label="Obnovit", Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("DG_Refresh"), Key=System.Windows.Input.Key.F5 },
					new ButtonData { Command = TransformCommand, Label = "Transformovat & Uložit", Drawing = (System.Windows.Media.Drawing)Application.Current.FindResource("DG_Save"), HasFeedBack = true, Key = Key.S, Modifiers=ModifierKeys.Control}
				});
			}
		}

		#endregion

		#region IDisposable
		public void Dispose()
		{
			// Releases the context opened by the last Refresh.
			_dbctx.Dispose();
		}

		#endregion IDisposable

		#region class
		/// <summary>
		/// One row of the proposal list: the source group, the target name (null for removal, equal
		/// to the original name when unchanged) and the chosen transform type, each raising change
		/// notification.
		/// </summary>
		public class ClassAndTransform : BaseModel
		{
			private TransformType _transformType;
			private string _class;
			private persongroup _originalClass;

			public TransformType TransformType
			{
				get { return _transformType; }
				set { SetProperty(ref _transformType, value, "TransformType"); }
			}

			public string Class
			{
				get { return _class; }
				set { SetProperty(ref _class, value, "Class"); }
			}

			public persongroup OriginalClass
			{
				get { return _originalClass; }
				set { SetProperty(ref _originalClass, value, "OriginalClass"); }
			}
		}
		#endregion class
	}
}
