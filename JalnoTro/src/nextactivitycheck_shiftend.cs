/*
 * Defines a set of entity classes that all derive from BaseModel and share one shape: private
 * backing fields, public properties whose setters hand the field by reference and a name string to
 * SetProperty, virtual reference or collection properties for related entities, and two key
 * members. KeyEquals compares the key fields of two instances in memory. GetKeyComparer returns
 * the same test as an expression tree, so it can be passed to an IQueryable filter as well as
 * compiled. Keys take different forms: a single integer id, a single DateTime or string, or a
 * composite of two or three fields. persongridoption owns a collection of persongridwidth rows,
 * and persongridwidth points back to it through persongridoptionid and a reference.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.ComponentModel.DataAnnotations;
namespace JalnoTro
 {
   /// <summary>
   /// Holds one current timestamp and two optional timestamps. Identity rests on curdatetime alone,
   /// so two instances with the same curdatetime are key-equal whatever their other two values are.
   /// </summary>
   public  class nextactivitycheck_shiftend: BaseModel, Lantavex.Entity.IKeyEquatable<nextactivitycheck_shiftend>, Lantavex.Base.IComparableByKey<nextactivitycheck_shiftend>
      { 
          #region Attributes
          
          
           /// <summary>
           /// Non-nullable, so a new instance holds DateTime.MinValue here until it is set. Because
           /// this is the only key field, two fresh instances that were never assigned compare as
           /// key-equal.
           /// </summary>
           private System.DateTime _curdatetime;
          
           
           /// <summary>
           /// Nullable, so "no value" stays distinct from DateTime.MinValue. Neither this field nor
           /// _nextcheckdatetime takes part in key comparison.
           /// </summary>
           private  Nullable<System.DateTime> _testdatetime;
          
           
           private  Nullable<System.DateTime> _nextcheckdatetime;
          
              #endregion              
              
                #region Relations
          
              #endregion
              
              #region Properties
          public  System.DateTime curdatetime
          {
              get
              {
                  return _curdatetime;
              }
              set
              {
                 				
				// Every setter in this document follows this pattern. The field goes by reference
				// and the name goes as a literal string, and that string is the only name
				// SetProperty receives. It has to be edited by hand if the property is renamed.
				SetProperty (ref _curdatetime,value,"curdatetime");
              }
          }     
           public  Nullable<System.DateTime> testdatetime
          {
              get
              {
                  return _testdatetime;
              }
              set
              {
                 				
				SetProperty (ref _testdatetime,value,"testdatetime");
              }
          }     
           public  Nullable<System.DateTime> nextcheckdatetime
          {
              get
              {
                  return _nextcheckdatetime;
              }
              set
              {
                 				
				SetProperty (ref _nextcheckdatetime,value,"nextcheckdatetime");
              }
          }   
               #endregion
         public  bool KeyEquals(nextactivitycheck_shiftend other) 
         { 
     		// DateTime == compares ticks only and ignores Kind, so a Utc value and a Local value
     		// with the same tick count are key-equal here. A null other throws
     		// NullReferenceException on the member access.
     		return (this.curdatetime==other.curdatetime); 
         }
          public Expression<Func<nextactivitycheck_shiftend, bool>> GetKeyComparer()
         {
            // The lambda captures this as a constant and reads this.curdatetime when the tree is
            // evaluated or translated, not when GetKeyComparer returns. If curdatetime changes
            // between building the tree and running a query with it, the query matches on the new
            // value.
            return other => 
       (this.curdatetime==other.curdatetime);
         }          
     } 
     /// <summary>
     /// Has no surrogate id; identity is the ordered triple of both vacation ids and the
     /// persondutyid, and every field of the class is part of it.
     /// </summary>
     public  class overlappingvacation: BaseModel, Lantavex.Entity.IKeyEquatable<overlappingvacation>, Lantavex.Base.IComparableByKey<overlappingvacation>
      { 
          #region Attributes
          
          
           /// <summary>
           /// Paired with _vacationid2 by position. The key tests each slot against the same slot
           /// on the other instance, so the order in which the two ids are stored is significant.
           /// </summary>
           private int _vacationid1;
          
           
           private int _vacationid2;
          
           
           /// <summary>
           /// Third part of the key; rows with the same two vacation ids but different persondutyid
           /// values are different keys.
           /// </summary>
           private int _persondutyid;
          
              #endregion              
              
                #region Relations
          
              #endregion
              
              #region Properties
          public  int vacationid1
          {
              get
              {
                  return _vacationid1;
              }
              set
              {
                 				
				SetProperty (ref _vacationid1,value,"vacationid1");
              }
          }     
           public  int vacationid2
          {
              get
              {
                  return _vacationid2;
              }
              set
              {
                 				
				SetProperty (ref _vacationid2,value,"vacationid2");
              }
          }     
           public  int persondutyid
          {
              get
              {
                  return _persondutyid;
              }
              set
              {
                 				
				SetProperty (ref _persondutyid,value,"persondutyid");
              }
          }   
               #endregion
         public  bool KeyEquals(overlappingvacation other) 
         { 
     		// The order of the vacation ids matters: (1, 2, 5) and (2, 1, 5) are not key-equal,
     		// because vacationid1 is only compared with vacationid1. All three fields are
     		// non-nullable ints, so there is no null case inside the test itself; only a null
     		// other throws.
     		return (this.vacationid1==other.vacationid1 && this.vacationid2==other.vacationid2 && this.persondutyid==other.persondutyid); 
         }
          public Expression<Func<overlappingvacation, bool>> GetKeyComparer()
         {
            // Builds the same three-way conjunction as KeyEquals, as an expression tree over the
            // other instance. The values of this are read from the captured instance when the tree
            // is used.
            return other => 
       (this.vacationid1==other.vacationid1 && this.vacationid2==other.vacationid2 && this.persondutyid==other.persondutyid);
         }          
     } 
     /// <summary>
     /// Identity is alternatenr alone; personid is not in the key. Two instances carrying the same
     /// alternatenr for different persons are therefore key-equal.
     /// </summary>
     public  class personalternatenr: BaseModel, Lantavex.Entity.IKeyEquatable<personalternatenr>, Lantavex.Base.IComparableByKey<personalternatenr>
      { 
          #region Attributes
          
          
           /// <summary>
           /// A reference type with no default, so it stays null on a new instance until it is set.
           /// Two null alternatenr values compare as key-equal.
           /// </summary>
           private string _alternatenr;
          
           
           private int _personid;
          
              #endregion              
              
                #region Relations

			   /// <summary>
			   /// Kept separately from _personid. Setting the person reference does not update
			   /// personid here, and setting personid does not change the reference.
			   /// </summary>
			   private person _person ;
          
              #endregion
              
              #region Properties
          public  string alternatenr
          {
              get
              {
                  return _alternatenr;
              }
              set
              {
                 				
				SetProperty (ref _alternatenr,value,"alternatenr");
              }
          }     
           public  int personid
          {
              get
              {
                  return _personid;
              }
              set
              {
                 				
				SetProperty (ref _personid,value,"personid");
              }
          }     
           /// <summary>
           /// Declared virtual, so a derived type can override both accessors; the base accessors
           /// only read and write _person.
           /// </summary>
           public virtual  person person
          {
              get
              {
                  return _person;
              }
              set
			  {
                 				
				SetProperty (ref _person,value,"person");
              }
          }   
               #endregion
         public  bool KeyEquals(personalternatenr other) 
         { 
     		// String == compares values ordinally and is case-sensitive: "A1" and "a1" are
     		// different keys, while two nulls are equal. A null other throws before the comparison
     		// runs.
     		return (this.alternatenr==other.alternatenr); 
         }
          public Expression<Func<personalternatenr, bool>> GetKeyComparer()
         {
            return other => 
       (this.alternatenr==other.alternatenr);
         }          
     } 
     /// <summary>
     /// Stores a named boolean flag per person. The key is the pair (personid, checkboxname), so
     /// each name appears at most once per person if callers look rows up by KeyEquals.
     /// </summary>
     public  class personcheckbox: BaseModel, Lantavex.Entity.IKeyEquatable<personcheckbox>, Lantavex.Base.IComparableByKey<personcheckbox>
      { 
          #region Attributes
          
          
           private int _personid;
          
           
           private string _checkboxname;
          
           
           /// <summary>
           /// Defaults to false on a new instance. It is not part of the key, so toggling it never
           /// changes which row an instance matches.
           /// </summary>
           private bool _checked;
          
              #endregion              
              
                #region Relations

			   private person _person ;
          
              #endregion
              
              #region Properties
          public  int personid
          {
              get
              {
                  return _personid;
              }
              set
              {
                 				
				SetProperty (ref _personid,value,"personid");
              }
          }     
           public  string checkboxname
          {
              get
              {
                  return _checkboxname;
              }
              set
              {
                 				
				SetProperty (ref _checkboxname,value,"checkboxname");
              }
          }     
           /// <summary>
           /// The @ prefix is needed because checked is a C# keyword. The name string handed to
           /// SetProperty below is the bare "checked", without the @.
           /// </summary>
           public  bool  @checked
          {
              get
              {
                  return _checked;
              }
              set
              {
                 				
				SetProperty (ref _checked,value,"checked");
              }
          }     
           public virtual  person person
          {
              get
              {
                  return _person;
              }
              set
			  {
                 				
				SetProperty (ref _person,value,"person");
              }
          }   
               #endregion
         public  bool KeyEquals(personcheckbox other) 
         { 
     		// Both parts must match. With checkboxname compared by ordinal, case-sensitive string
     		// equality, (4, "Show") and (4, "show") are distinct keys. A null checkboxname on both
     		// sides counts as equal.
     		return (this.personid==other.personid && this.checkboxname==other.checkboxname); 
         }
          public Expression<Func<personcheckbox, bool>> GetKeyComparer()
         {
            // Same pair test as KeyEquals, returned as an expression tree that reads personid and
            // checkboxname from this when the tree is evaluated.
            return other => 
       (this.personid==other.personid && this.checkboxname==other.checkboxname);
         }          
     } 
     /// <summary>
     /// Links a person to a controller. The key is (personid, controllerid), so openTime is data
     /// only and two instances that differ only in openTime are key-equal.
     /// </summary>
     public  class personcontrollerfavourite: BaseModel, Lantavex.Entity.IKeyEquatable<personcontrollerfavourite>, Lantavex.Base.IComparableByKey<personcontrollerfavourite>
      { 
          #region Attributes
          
          
           private int _personid;
          
           
           private int _controllerid;
          
           
           /// <summary>
           /// Non-nullable int that starts at 0 and takes no part in the key.
           /// </summary>
           private int _openTime;
          
              #endregion              
              
                #region Relations

			   /// <summary>
			   /// This class holds two references, to controller and to person. Each is stored
			   /// independently of its matching id field, and nothing in this class keeps an id and
			   /// its reference consistent.
			   /// </summary>
			   private controller _controller ;
          
			   private person _person ;
          
              #endregion
              
              #region Properties
          public  int personid
          {
              get
              {
                  return _personid;
              }
              set
              {
                 				
				SetProperty (ref _personid,value,"personid");
              }
          }     
           public  int controllerid
          {
              get
              {
                  return _controllerid;
              }
              set
              {
                 				
				SetProperty (ref _controllerid,value,"controllerid");
              }
          }     
           public  int openTime
          {
              get
              {
                  return _openTime;
              }
              set
              {
                 				
				SetProperty (ref _openTime,value,"openTime");
              }
          }     
           public virtual  controller controller
          {
              get
              {
                  return _controller;
              }
              set
			  {
                 				
				SetProperty (ref _controller,value,"controller");
              }
          }     
           public virtual  person person
          {
              get
              {
                  return _person;
              }
              set
			  {
                 				
				SetProperty (ref _person,value,"person");
              }
          }   
               #endregion
         public  bool KeyEquals(personcontrollerfavourite other) 
         { 
     		// Worked case: (7, 3) and (7, 4) are different favourites of the same person, while
     		// (7, 3) against (7, 3) is key-equal regardless of openTime.
     		return (this.personid==other.personid && this.controllerid==other.controllerid); 
         }
          public Expression<Func<personcontrollerfavourite, bool>> GetKeyComparer()
         {
            // Expression-tree form of the same two-field test, suitable for an IQueryable filter.
            return other => 
       (this.personid==other.personid && this.controllerid==other.controllerid);
         }          
     } 
     /// <summary>
     /// One record per personduty and month. It carries a free-text note, a required start-minutes
     /// value and an optional end-minutes value. The key is (persondutyid, month).
     /// </summary>
     public  class persondutymonthworksum: BaseModel, Lantavex.Entity.IKeyEquatable<persondutymonthworksum>, Lantavex.Base.IComparableByKey<persondutymonthworksum>
      { 
          #region Attributes
          
          
           private int _persondutyid;
          
           
           /// <summary>
           /// A full DateTime, not just a month number. The key compares it exactly, including day
           /// and time of day.
           /// </summary>
           private System.DateTime _month;
          
           
           private string _note;
          
           
           /// <summary>
           /// Non-nullable and starts at 0. By contrast, _monthendminutes is nullable, so a missing
           /// end value stays distinct from zero.
           /// </summary>
           private int _monthstartminutes;
          
           
           /// <summary>
           /// Null and 0 are different states here. Code that sums or compares this value must
           /// handle HasValue before reading Value, or Value throws InvalidOperationException.
           /// </summary>
           private  Nullable<int> _monthendminutes;
          
              #endregion              
              
                #region Relations

			   private personduty _personduty ;
          
              #endregion
              
              #region Properties
          public  int persondutyid
          {
              get
              {
                  return _persondutyid;
              }
              set
              {
                 				
				SetProperty (ref _persondutyid,value,"persondutyid");
              }
          }     
           public  System.DateTime month
          {
              get
              {
                  return _month;
              }
              set
              {
                 				
				SetProperty (ref _month,value,"month");
              }
          }     
           public  string note
          {
              get
              {
                  return _note;
              }
              set
              {
                 				
				SetProperty (ref _note,value,"note");
              }
          }     
           public  int monthstartminutes
          {
              get
              {
                  return _monthstartminutes;
              }
              set
              {
                 				
				SetProperty (ref _monthstartminutes,value,"monthstartminutes");
              }
          }     
           public  Nullable<int> monthendminutes
          {
              get
              {
                  return _monthendminutes;
              }
              set
              {
                 				
				SetProperty (ref _monthendminutes,value,"monthendminutes");
              }
          }     
           public virtual  personduty personduty
          {
              get
              {
                  return _personduty;
              }
              set
			  {
                 				
				SetProperty (ref _personduty,value,"personduty");
              }
          }   
               #endregion
         public  bool KeyEquals(persondutymonthworksum other) 
         { 
     		// month is compared by ticks. Two values that name the same calendar month but a
     		// different day or time of day are different keys, so lookups only match when month
     		// holds exactly the same instant.
     		return (this.persondutyid==other.persondutyid && this.month==other.month); 
         }
          public Expression<Func<persondutymonthworksum, bool>> GetKeyComparer()
         {
            // Same (persondutyid, month) test as an expression tree. Because month is a DateTime,
            // the exact-instant rule described for KeyEquals applies to the translated filter too.
            return other => 
       (this.persondutyid==other.persondutyid && this.month==other.month);
         }          
     } 
     /// <summary>
     /// Parent of persongridwidth rows. Identity is its own persongridoptionid; personid and gridid
     /// are plain data here. Two options for the same person and grid with different ids are
     /// therefore different keys.
     /// </summary>
     public  class persongridoption: BaseModel, Lantavex.Entity.IKeyEquatable<persongridoption>, Lantavex.Base.IComparableByKey<persongridoption>
      { 
          #region Attributes
          
          
           private int _personid;
          
           
           private string _gridid;
          
           
           private int _persongridoptionid;
          
              #endregion              
              
                #region Relations

			   private person _person ;
          
              	/// <summary>
              	/// Assigns the collection through the property setter rather than the field, so
              	/// SetProperty runs during construction. A newly built instance has an empty
              	/// collection instead of null until someone assigns another value.
              	/// </summary>
              	public persongridoption()
		  {
				// ObservableCollection implements ICollection<T>, so it fits the declared property
				// type; the concrete collection type is fixed only by this constructor.
				persongridwidths= new ObservableCollection<persongridwidth>();
		  }
	
			   /// <summary>
			   /// It has no initializer, so it is null until the constructor body runs. Declaring
			   /// it after the constructor does not change that order.
			   /// </summary>
			   private ICollection<persongridwidth> _persongridwidths;
          
              #endregion
              
              #region Properties
          public  int personid
          {
              get
              {
                  return _personid;
              }
              set
              {
                 				
				SetProperty (ref _personid,value,"personid");
              }
          }     
           public  string gridid
          {
              get
              {
                  return _gridid;
              }
              set
              {
                 				
				SetProperty (ref _gridid,value,"gridid");
              }
          }     
           public  int persongridoptionid
          {
              get
              {
                  return _persongridoptionid;
              }
              set
              {
                 				
				SetProperty (ref _persongridoptionid,value,"persongridoptionid");
              }
          }     
           public virtual  person person
          {
              get
              {
                  return _person;
              }
              set
			  {
                 				
				SetProperty (ref _person,value,"person");
              }
          }     
           /// <summary>
           /// Typed as ICollection, so any collection, or null, can replace the
           /// ObservableCollection the constructor set. After such an assignment the property no
           /// longer holds an ObservableCollection.
           /// </summary>
           public virtual  ICollection<persongridwidth> persongridwidths
          {
              get
              {
                  return _persongridwidths;
              }
              set
			  {
                 				
				SetProperty (ref _persongridwidths,value,"persongridwidths");
              }
          }   
               #endregion
         public  bool KeyEquals(persongridoption other) 
         { 
     		// Single-field key. Worked case: ids 10 and 11 are different options even when both
     		// carry personid 4 and the same gridid.
     		return (this.persongridoptionid==other.persongridoptionid); 
         }
          public Expression<Func<persongridoption, bool>> GetKeyComparer()
         {
            // Expression-tree form of the id comparison; the id is read from this when the tree is
            // used.
            return other => 
       (this.persongridoptionid==other.persongridoptionid);
         }          
     } 
     /// <summary>
     /// Keyed by (personid, gridid) rather than by a surrogate id, so each person has at most one
     /// sort definition per grid as far as key lookups are concerned. sortorderdef is data only.
     /// </summary>
     public  class persongridsort: BaseModel, Lantavex.Entity.IKeyEquatable<persongridsort>, Lantavex.Base.IComparableByKey<persongridsort>
      { 
          #region Attributes
          
          
           private int _personid;
          
           
           /// <summary>
           /// A string compared ordinally and case-sensitively inside the key. "Main" and "main"
           /// would be separate sort records.
           /// </summary>
           private string _gridid;
          
           
           private string _sortorderdef;
          
              #endregion              
              
                #region Relations

			   private person _person ;
          
              #endregion
              
              #region Properties
          public  int personid
          {
              get
              {
                  return _personid;
              }
              set
              {
                 				
				SetProperty (ref _personid,value,"personid");
              }
          }     
           public  string gridid
          {
              get
              {
                  return _gridid;
              }
              set
              {
                 				
				SetProperty (ref _gridid,value,"gridid");
              }
          }     
           public  string sortorderdef
          {
              get
              {
                  return _sortorderdef;
              }
              set
              {
                 				
				SetProperty (ref _sortorderdef,value,"sortorderdef");
              }
          }     
           public virtual  person person
          {
              get
              {
                  return _person;
              }
              set
			  {
                 				
				SetProperty (ref _person,value,"person");
              }
          }   
               #endregion
         public  bool KeyEquals(persongridsort other) 
         { 
     		// Both parts must match; the values of sortorderdef are ignored. A null gridid on both
     		// sides counts as equal under string ==.
     		return (this.personid==other.personid && this.gridid==other.gridid); 
         }
          public Expression<Func<persongridsort, bool>> GetKeyComparer()
         {
            // Same pair test returned as an expression tree over the other instance.
            return other => 
       (this.personid==other.personid && this.gridid==other.gridid);
         }          
     } 
     /// <summary>
     /// Child row of persongridoption, joined through persongridoptionid. The key is
     /// (persongridoptionid, columnid), so within one option each column id identifies one width
     /// row.
     /// </summary>
     public  class persongridwidth: BaseModel, Lantavex.Entity.IKeyEquatable<persongridwidth>, Lantavex.Base.IComparableByKey<persongridwidth>
      { 
          #region Attributes
          
          
           private int _persongridoptionid;
          
           
           private string _columnid;
          
           
           /// <summary>
           /// displayindex and _width are plain ints that start at 0. Neither is in the key, so
           /// reordering or resizing a column does not change the row's identity.
           /// </summary>
           private int _displayindex;
          
           
           private int _width;
          
              #endregion              
              
                #region Relations

			   /// <summary>
			   /// Reference back to the parent option. It is separate from the parent's
			   /// persongridwidths collection and from _persongridoptionid, and this class updates
			   /// neither of them when it is set.
			   /// </summary>
			   private persongridoption _persongridoption ;
          
              #endregion
              
              #region Properties
          public  int persongridoptionid
          {
              get
              {
                  return _persongridoptionid;
              }
              set
              {
                 				
				SetProperty (ref _persongridoptionid,value,"persongridoptionid");
              }
          }     
           public  string columnid
          {
              get
              {
                  return _columnid;
              }
              set
              {
                 				
				SetProperty (ref _columnid,value,"columnid");
              }
          }     
           public  int displayindex
          {
              get
              {
                  return _displayindex;
              }
              set
              {
                 				
				SetProperty (ref _displayindex,value,"displayindex");
              }
          }     
           public  int width
          {
              get
              {
                  return _width;
              }
              set
              {
                 				
				SetProperty (ref _width,value,"width");
              }
          }     
           public virtual  persongridoption persongridoption
          {
              get
              {
                  return _persongridoption;
              }
              set
			  {
                 				
				SetProperty (ref _persongridoption,value,"persongridoption");
              }
          }   
               #endregion
         public  bool KeyEquals(persongridwidth other) 
         { 
     		// Worked case: (10, "name") and (10, "date") are two columns of the same option, and
     		// (10, "name") and (11, "name") are the same column under two different options. Only
     		// an exact match on both parts is key-equal.
     		return (this.persongridoptionid==other.persongridoptionid && this.columnid==other.columnid); 
         }
          public Expression<Func<persongridwidth, bool>> GetKeyComparer()
         {
            // Expression-tree form of the (persongridoptionid, columnid) test, reading the values
            // of this at evaluation time.
            return other => 
       (this.persongridoptionid==other.persongridoptionid && this.columnid==other.columnid);
         }          
     } 
     /// <summary>
     /// Maps an alias string to a person group. Identity is the alias alone, so one alias string
     /// identifies at most one row by key, whatever persongroupid it holds.
     /// </summary>
     public  class persongroupalias: BaseModel, Lantavex.Entity.IKeyEquatable<persongroupalias>, Lantavex.Base.IComparableByKey<persongroupalias>
      { 
          #region Attributes
          
          
           private string _alias;
          
           
           /// <summary>
           /// Not part of the key. Several aliases can point at the same group without colliding.
           /// </summary>
           private int _persongroupid;
          
              #endregion              
              
                #region Relations

			   private persongroup _persongroup ;
          
              #endregion
              
              #region Properties
          public  string alias
          {
              get
              {
                  return _alias;
              }
              set
              {
                 				
				SetProperty (ref _alias,value,"alias");
              }
          }     
           public  int persongroupid
          {
              get
              {
                  return _persongroupid;
              }
              set
              {
                 				
				SetProperty (ref _persongroupid,value,"persongroupid");
              }
          }     
           public virtual  persongroup persongroup
          {
              get
              {
                  return _persongroup;
              }
              set
			  {
                 				
				SetProperty (ref _persongroup,value,"persongroup");
              }
          }   
               #endregion
         public  bool KeyEquals(persongroupalias other) 
         { 
     		// Ordinal, case-sensitive string equality: "Ops" and "ops" are different aliases, and
     		// two null aliases are key-equal.
     		return (this.alias==other.alias); 
         }
          public Expression<Func<persongroupalias, bool>> GetKeyComparer()
         {
            // Same alias-only comparison as an expression tree.
            return other => 
       (this.alias==other.alias);
         }          
     } 
     /// <summary>
     /// Stores a named integer value per person. The key is (personid, intname), and intvalue is
     /// data only.
     /// </summary>
     public  class personint: BaseModel, Lantavex.Entity.IKeyEquatable<personint>, Lantavex.Base.IComparableByKey<personint>
      { 
          #region Attributes
          
          
           private int _personid;
          
           
           private string _intname;
          
           
           /// <summary>
           /// Non-nullable, so an unset value reads as 0 and cannot be told apart from an explicit
           /// 0.
           /// </summary>
           private int _intvalue;
          
              #endregion              
              
                #region Relations

			   private person _person ;
          
              #endregion
              
              #region Properties
          public  int personid
          {
              get
              {
                  return _personid;
              }
              set
              {
                 				
				SetProperty (ref _personid,value,"personid");
              }
          }     
           public  string intname
          {
              get
              {
                  return _intname;
              }
              set
              {
                 				
				SetProperty (ref _intname,value,"intname");
              }
          }     
           public  int intvalue
          {
              get
              {
                  return _intvalue;
              }
              set
              {
                 				
				SetProperty (ref _intvalue,value,"intvalue");
              }
          }     
           public virtual  person person
          {
              get
              {
                  return _person;
              }
              set
			  {
                 				
				SetProperty (ref _person,value,"person");
              }
          }   
               #endregion
         public  bool KeyEquals(personint other) 
         { 
     		// Worked case: (4, "limit") and (4, "Limit") are different keys because the string
     		// comparison is case-sensitive. Changing intvalue never affects the match.
     		return (this.personid==other.personid && this.intname==other.intname); 
         }
          public Expression<Func<personint, bool>> GetKeyComparer()
         {
            // Same pair test as an expression tree.
            return other => 
       (this.personid==other.personid && this.intname==other.intname);
         }          
     } 
     /// <summary>
     /// One history row per pkahid. It ties a personkey to an optional person, with an assignment
     /// timestamp. Only pkahid is in the key, so repeated assignments of the same key to the same
     /// person are separate rows.
     /// </summary>
     public  class personkeyassignmenthistory: BaseModel, Lantavex.Entity.IKeyEquatable<personkeyassignmenthistory>, Lantavex.Base.IComparableByKey<personkeyassignmenthistory>
      { 
          #region Attributes
          
          
           private int _pkahid;
          
           
           private int _personkeyid;
          
           
           /// <summary>
           /// Nullable, so a history row can exist with no person attached. A null here is a
           /// different state from 0.
           /// </summary>
           private  Nullable<int> _personid;
          
           
           /// <summary>
           /// Non-nullable; a row that is never assigned a date keeps DateTime.MinValue.
           /// </summary>
           private System.DateTime _assignmentdate;
          
              #endregion              
              
                #region Relations

			   private person _person ;
          
			   /// <summary>
			   /// This class holds references to both person and personkey, each stored
			   /// independently of personid and personkeyid.
			   /// </summary>
			   private personkey _personkey ;
          
              #endregion
              
              #region Properties
          public  int pkahid
          {
              get
              {
                  return _pkahid;
              }
              set
              {
                 				
				SetProperty (ref _pkahid,value,"pkahid");
              }
          }     
           public  int personkeyid
          {
              get
              {
                  return _personkeyid;
              }
              set
              {
                 				
				SetProperty (ref _personkeyid,value,"personkeyid");
              }
          }     
           public  Nullable<int> personid
          {
              get
              {
                  return _personid;
              }
              set
              {
                 				
				SetProperty (ref _personid,value,"personid");
              }
          }     
           public  System.DateTime assignmentdate
          {
              get
              {
                  return _assignmentdate;
              }
              set
              {
                 				
				SetProperty (ref _assignmentdate,value,"assignmentdate");
              }
          }     
           public virtual  person person
          {
              get
              {
                  return _person;
              }
              set
			  {
                 				
				SetProperty (ref _person,value,"person");
              }
          }     
           public virtual  personkey personkey
          {
              get
              {
                  return _personkey;
              }
              set
			  {
                 				
				SetProperty (ref _personkey,value,"personkey");
              }
          }   
               #endregion
         public  bool KeyEquals(personkeyassignmenthistory other) 
         { 
     		// Single-field key; personkeyid, personid and assignmentdate do not take part.
     		return (this.pkahid==other.pkahid); 
         }
          public Expression<Func<personkeyassignmenthistory, bool>> GetKeyComparer()
         {
            // Expression-tree form of the pkahid comparison.
            return other => 
       (this.pkahid==other.pkahid);
         }          
     } 
     /// <summary>
     /// One log row per personmaillogid for a send attempt. It records the mail id, a device id,
     /// the send time and an error text. Only the id is in the key.
     /// </summary>
     public  class personmaillog: BaseModel, Lantavex.Entity.IKeyEquatable<personmaillog>, Lantavex.Base.IComparableByKey<personmaillog>
      { 
          #region Attributes
          
          
           private int _personmaillogid;
          
           
           private int _personmailid;
          
           
           /// <summary>
           /// A plain non-nullable int. Unlike personmailid, this class has no reference property
           /// for it.
           /// </summary>
           private int _authentdeviceid;
          
           
           private System.DateTime _senddatetime;
          
           
           /// <summary>
           /// A string that stays null until set. Nothing in this class reads or checks it.
           /// </summary>
           private string _senderror;
          
              #endregion              
              
                #region Relations

			   private personmail _personmail ;
          
              #endregion
              
              #region Properties
          public  int personmaillogid
          {
              get
              {
                  return _personmaillogid;
              }
              set
              {
                 				
				SetProperty (ref _personmaillogid,value,"personmaillogid");
              }
          }     
           public  int personmailid
          {
              get
              {
                  return _personmailid;
              }
              set
              {
                 				
				SetProperty (ref _personmailid,value,"personmailid");
              }
          }     
           public  int authentdeviceid
          {
              get
              {
                  return _authentdeviceid;
              }
              set
              {
                 				
				SetProperty (ref _authentdeviceid,value,"authentdeviceid");
              }
          }     
           public  System.DateTime senddatetime
          {
              get
              {
                  return _senddatetime;
              }
              set
              {
                 				
				SetProperty (ref _senddatetime,value,"senddatetime");
              }
          }     
           public  string senderror
          {
              get
              {
                  return _senderror;
              }
              set
              {
                 				
				SetProperty (ref _senderror,value,"senderror");
              }
          }     
           public virtual  personmail personmail
          {
              get
              {
                  return _personmail;
              }
              set
			  {
                 				
				SetProperty (ref _personmail,value,"personmail");
              }
          }   
               #endregion
         public  bool KeyEquals(personmaillog other) 
         { 
     		// Single-field key; two logs for the same personmailid with different log ids are
     		// different rows.
     		return (this.personmaillogid==other.personmaillogid); 
         }
          public Expression<Func<personmaillog, bool>> GetKeyComparer()
         {
            // Expression-tree form of the personmaillogid comparison.
            return other => 
       (this.personmaillogid==other.personmaillogid);
         }          
     } 
     /// <summary>
     /// A log row tied to both a personmail and a vacation, keyed by logid alone. It has the same
     /// send-time and error fields as personmaillog, but a vacation link instead of a device id.
     /// </summary>
     public  class personmaillog_blockpresence: BaseModel, Lantavex.Entity.IKeyEquatable<personmaillog_blockpresence>, Lantavex.Base.IComparableByKey<personmaillog_blockpresence>
      { 
          #region Attributes
          
          
           private int _logid;
          
           
           private int _personmailid;
          
           
           /// <summary>
           /// Non-nullable, so every row of this class refers to a vacation id; it is paired with
           /// the _vacation reference, and the two are stored independently.
           /// </summary>
           private int _vacationid;
          
           
           private System.DateTime _senddatetime;
          
           
           private string _senderror;
          
              #endregion              
              
                #region Relations

			   private personmail _personmail ;
          
			   private vacation _vacation ;
          
              #endregion
              
              #region Properties
          public  int logid
          {
              get
              {
                  return _logid;
              }
              set
              {
                 				
				SetProperty (ref _logid,value,"logid");
              }
          }     
           public  int personmailid
          {
              get
              {
                  return _personmailid;
              }
              set
              {
                 				
				SetProperty (ref _personmailid,value,"personmailid");
              }
          }     
           public  int vacationid
          {
              get
              {
                  return _vacationid;
              }
              set
              {
                 				
				SetProperty (ref _vacationid,value,"vacationid");
              }
          }     
           public  System.DateTime senddatetime
          {
              get
              {
                  return _senddatetime;
              }
              set
              {
                 				
				SetProperty (ref _senddatetime,value,"senddatetime");
              }
          }     
           public  string senderror
          {
              get
              {
                  return _senderror;
              }
              set
              {
                 				
				SetProperty (ref _senderror,value,"senderror");
              }
          }     
           public virtual  personmail personmail
          {
              get
              {
                  return _personmail;
              }
              set
			  {
                 				
				SetProperty (ref _personmail,value,"personmail");
              }
          }     
           public virtual  vacation vacation
          {
              get
              {
                  return _vacation;
              }
              set
			  {
                 				
				SetProperty (ref _vacation,value,"vacation");
              }
          }   
               #endregion
         public  bool KeyEquals(personmaillog_blockpresence other) 
         { 
     		// Only logid is compared. Rows for the same mail and vacation with different logid
     		// values are distinct.
     		return (this.logid==other.logid); 
         }
          public Expression<Func<personmaillog_blockpresence, bool>> GetKeyComparer()
         {
            // Expression-tree form of the logid comparison.
            return other => 
       (this.logid==other.logid);
         }          
     } 
     /// <summary>
     /// A log row for a shift, holding shiftid and shiftdate as plain values, with a reference only
     /// to personmail. It is keyed by logid alone.
     /// </summary>
     public  class personmaillog_shiftbegin: BaseModel, Lantavex.Entity.IKeyEquatable<personmaillog_shiftbegin>, Lantavex.Base.IComparableByKey<personmaillog_shiftbegin>
      { 
          #region Attributes
          
          
           private int _logid;
          
           
           private int _personmailid;
          
           
           private int _shiftid;
          
           
           /// <summary>
           /// Kept next to _shiftid as data only. Neither field is in the key, and this class holds
           /// no reference property for the shift.
           /// </summary>
           private System.DateTime _shiftdate;
          
           
           /// <summary>
           /// The property below is named sendatetime, and its setter passes that same spelling to
           /// SetProperty. Code that reads this class must use that exact name.
           /// </summary>
           private System.DateTime _sendatetime;
          
           
           private string _senderror;
          
              #endregion              
              
                #region Relations

			   private personmail _personmail ;
          
              #endregion
              
              #region Properties
          public  int logid
          {
              get
              {
                  return _logid;
              }
              set
              {
                 				
				SetProperty (ref _logid,value,"logid");
              }
          }     
           public  int personmailid
          {
              get
              {
                  return _personmailid;
              }
              set
              {
                 				
				SetProperty (ref _personmailid,value,"personmailid");
              }
          }     
           public  int shiftid
          {
              get
              {
                  return _shiftid;
              }
              set
              {
                 				
				SetProperty (ref _shiftid,value,"shiftid");
              }
          }     
           public  System.DateTime shiftdate
          {
              get
              {
                  return _shiftdate;
              }
              set
              {
                 				
				SetProperty (ref _shiftdate,value,"shiftdate");
              }
          }     
           public  System.DateTime sendatetime
          {
              get
              {
                  return _sendatetime;
              }
              set
              {
                 				
				SetProperty (ref _sendatetime,value,"sendatetime");
              }
          }     
           public  string senderror
          {
              get
              {
                  return _senderror;
              }
              set
              {
                 				
				SetProperty (ref _senderror,value,"senderror");
              }
          }     
           public virtual  personmail personmail
          {
              get
              {
                  return _personmail;
              }
              set
			  {
                 				
				SetProperty (ref _personmail,value,"personmail");
              }
          }   
               #endregion
         public  bool KeyEquals(personmaillog_shiftbegin other) 
         { 
     		// Single-field key, as in the other log classes.
     		return (this.logid==other.logid); 
         }
          public Expression<Func<personmaillog_shiftbegin, bool>> GetKeyComparer()
         {
            // Expression-tree form of the logid comparison.
            return other => 
       (this.logid==other.logid);
         }          
     } 
     /// <summary>
     /// Holds only two fields, and both form the key. Every field of the class is part of its
     /// identity, so two instances are key-equal exactly when they hold the same data.
     /// </summary>
     public  class personmodulefavourite: BaseModel, Lantavex.Entity.IKeyEquatable<personmodulefavourite>, Lantavex.Base.IComparableByKey<personmodulefavourite>
      { 
          #region Attributes
          
          
           private int _personid;
          
           
           /// <summary>
           /// Ordinal, case-sensitive string; it stays null until set.
           /// </summary>
           private string _modulename;
          
              #endregion              
              
                #region Relations

			   private person _person ;
          
              #endregion
              
              #region Properties
          public  int personid
          {
              get
              {
                  return _personid;
              }
              set
              {
                 				
				SetProperty (ref _personid,value,"personid");
              }
          }     
           public  string modulename
          {
              get
              {
                  return _modulename;
              }
              set
              {
                 				
				SetProperty (ref _modulename,value,"modulename");
              }
          }     
           public virtual  person person
          {
              get
              {
                  return _person;
              }
              set
			  {
                 				
				SetProperty (ref _person,value,"person");
              }
          }   
               #endregion
         public  bool KeyEquals(personmodulefavourite other) 
         { 
     		// Worked case: (4, "Reports") and (4, "reports") are separate favourites. (4, null)
     		// matches another (4, null).
     		return (this.personid==other.personid && this.modulename==other.modulename); 
         }
          public Expression<Func<personmodulefavourite, bool>> GetKeyComparer()
         {
            // Same two-field test as an expression tree.
            return other => 
       (this.personid==other.personid && this.modulename==other.modulename);
         }          
     } 
     /// <summary>
     /// Links a settings set, by pssetnr, to an optional area. The other personsettings classes
     /// below use the same layout of id, pssetnr and one nullable target id, and every one of them
     /// is keyed by id alone.
     /// </summary>
     public  class personsettingsarea: BaseModel, Lantavex.Entity.IKeyEquatable<personsettingsarea>, Lantavex.Base.IComparableByKey<personsettingsarea>
      { 
          #region Attributes
          
          
           private int _id;
          
           
           /// <summary>
           /// Non-nullable int stored beside the _personsettingsset reference. This class does not
           /// tie the number to the reference.
           /// </summary>
           private int _pssetnr;
          
           
           /// <summary>
           /// Nullable, so a row can belong to a settings set without naming an area. Null is
           /// distinct from 0.
           /// </summary>
           private  Nullable<int> _areaid;
          
              #endregion              
              
                #region Relations

			   private area _area ;
          
			   private personsettingsset _personsettingsset ;
          
              #endregion
              
              #region Properties
          public  int id
          {
              get
              {
                  return _id;
              }
              set
              {
                 				
				SetProperty (ref _id,value,"id");
              }
          }     
           public  int pssetnr
          {
              get
              {
                  return _pssetnr;
              }
              set
              {
                 				
				SetProperty (ref _pssetnr,value,"pssetnr");
              }
          }     
           public  Nullable<int> areaid
          {
              get
              {
                  return _areaid;
              }
              set
              {
                 				
				SetProperty (ref _areaid,value,"areaid");
              }
          }     
           public virtual  area area
          {
              get
              {
                  return _area;
              }
              set
			  {
                 				
				SetProperty (ref _area,value,"area");
              }
          }     
           public virtual  personsettingsset personsettingsset
          {
              get
              {
                  return _personsettingsset;
              }
              set
			  {
                 				
				SetProperty (ref _personsettingsset,value,"personsettingsset");
              }
          }   
               #endregion
         public  bool KeyEquals(personsettingsarea other) 
         { 
     		// Only id is compared. Two rows with the same pssetnr and areaid but different ids are
     		// different keys.
     		return (this.id==other.id); 
         }
          public Expression<Func<personsettingsarea, bool>> GetKeyComparer()
         {
            // Expression-tree form of the id comparison.
            return other => 
       (this.id==other.id);
         }          
     } 
     /// <summary>
     /// Same shape as personsettingsarea, with the optional target being an authentdevice.
     /// </summary>
     public  class personsettingsauthentdevice: BaseModel, Lantavex.Entity.IKeyEquatable<personsettingsauthentdevice>, Lantavex.Base.IComparableByKey<personsettingsauthentdevice>
      { 
          #region Attributes
          
          
           private int _id;
          
           
           private int _pssetnr;
          
           
           /// <summary>
           /// Nullable target id; a null means the row names no device.
           /// </summary>
           private  Nullable<int> _authentdeviceid;
          
              #endregion              
              
                #region Relations

			   private authentdevice _authentdevice ;
          
			   private personsettingsset _personsettingsset ;
          
              #endregion
              
              #region Properties
          public  int id
          {
              get
              {
                  return _id;
              }
              set
              {
                 				
				SetProperty (ref _id,value,"id");
              }
          }     
           public  int pssetnr
          {
              get
              {
                  return _pssetnr;
              }
              set
              {
                 				
				SetProperty (ref _pssetnr,value,"pssetnr");
              }
          }     
           public  Nullable<int> authentdeviceid
          {
              get
              {
                  return _authentdeviceid;
              }
              set
              {
                 				
				SetProperty (ref _authentdeviceid,value,"authentdeviceid");
              }
          }     
           public virtual  authentdevice authentdevice
          {
              get
              {
                  return _authentdevice;
              }
              set
			  {
                 				
				SetProperty (ref _authentdevice,value,"authentdevice");
              }
          }     
           public virtual  personsettingsset personsettingsset
          {
              get
              {
                  return _personsettingsset;
              }
              set
			  {
                 				
				SetProperty (ref _personsettingsset,value,"personsettingsset");
              }
          }   
               #endregion
         public  bool KeyEquals(personsettingsauthentdevice other) 
         { 
     		// Keyed by id alone; pssetnr and authentdeviceid are data only.
     		return (this.id==other.id); 
         }
          public Expression<Func<personsettingsauthentdevice, bool>> GetKeyComparer()
         {
            // Expression-tree form of the id comparison.
            return other => 
       (this.id==other.id);
         }          
     } 
     /// <summary>
     /// Same shape as personsettingsarea, with the optional target being a controller.
     /// </summary>
     public  class personsettingscontroller: BaseModel, Lantavex.Entity.IKeyEquatable<personsettingscontroller>, Lantavex.Base.IComparableByKey<personsettingscontroller>
      { 
          #region Attributes
          
          
           private int _id;
          
           
           private int _pssetnr;
          
           
           /// <summary>
           /// Nullable target id paired with the _controller reference; each is stored
           /// independently.
           /// </summary>
           private  Nullable<int> _controllerid;
          
              #endregion              
              
                #region Relations

			   private controller _controller ;
          
			   private personsettingsset _personsettingsset ;
          
              #endregion
              
              #region Properties
          public  int id
          {
              get
              {
                  return _id;
              }
              set
              {
                 				
				SetProperty (ref _id,value,"id");
              }
          }     
           public  int pssetnr
          {
              get
              {
                  return _pssetnr;
              }
              set
              {
                 				
				SetProperty (ref _pssetnr,value,"pssetnr");
              }
          }     
           public  Nullable<int> controllerid
          {
              get
              {
                  return _controllerid;
              }
              set
              {
                 				
				SetProperty (ref _controllerid,value,"controllerid");
              }
          }     
           public virtual  controller controller
          {
              get
              {
                  return _controller;
              }
              set
			  {
                 				
				SetProperty (ref _controller,value,"controller");
              }
          }     
           public virtual  personsettingsset personsettingsset
          {
              get
              {
                  return _personsettingsset;
              }
              set
			  {
                 				
				SetProperty (ref _personsettingsset,value,"personsettingsset");
              }
          }   
               #endregion
         public  bool KeyEquals(personsettingscontroller other) 
         { 
     		// Keyed by id alone; pssetnr and controllerid do not affect the match.
     		return (this.id==other.id); 
         }
          public Expression<Func<personsettingscontroller, bool>> GetKeyComparer()
         {
            // Expression-tree form of the id comparison.
            return other => 
       (this.id==other.id);
         }          
     } 
     /// <summary>
     /// Same shape as personsettingsarea, with the optional target being a person.
     /// </summary>
     public  class personsettingsperson: BaseModel, Lantavex.Entity.IKeyEquatable<personsettingsperson>, Lantavex.Base.IComparableByKey<personsettingsperson>
      { 
          #region Attributes
          
          
           private int _id;
          
           
           private int _pssetnr;
          
           
           /// <summary>
           /// Nullable here, unlike the non-nullable personid on the per-person classes above, so a
           /// row can exist with no person set.
           /// </summary>
           private  Nullable<int> _personid;
          
              #endregion              
              
                #region Relations

			   private person _person ;
          
			   private personsettingsset _personsettingsset ;
          
              #endregion
              
              #region Properties
          public  int id
          {
              get
              {
                  return _id;
              }
              set
              {
                 				
				SetProperty (ref _id,value,"id");
              }
          }     
           public  int pssetnr
          {
              get
              {
                  return _pssetnr;
              }
              set
              {
                 				
				SetProperty (ref _pssetnr,value,"pssetnr");
              }
          }     
           public  Nullable<int> personid
          {
              get
              {
                  return _personid;
              }
              set
              {
                 				
				SetProperty (ref _personid,value,"personid");
              }
          }     
           public virtual  person person
          {
              get
              {
                  return _person;
              }
              set
			  {
                 				
				SetProperty (ref _person,value,"person");
              }
          }     
           public virtual  personsettingsset personsettingsset
          {
              get
              {
                  return _personsettingsset;
              }
              set
			  {
                 				
				SetProperty (ref _personsettingsset,value,"personsettingsset");
              }
          }   
               #endregion
         public  bool KeyEquals(personsettingsperson other) 
         { 
     		// Keyed by id alone; pssetnr and personid do not affect the match.
     		return (this.id==other.id); 
         }
          public Expression<Func<personsettingsperson, bool>> GetKeyComparer()
         {
            // Expression-tree form of the id comparison.
            return other => 
       (this.id==other.id);
         }          
     } 
     /// <summary>
     /// Same shape as personsettingsarea, with the optional target being a persongroup.
     /// </summary>
     public  class personsettingspersongroup: BaseModel, Lantavex.Entity.IKeyEquatable<personsettingspersongroup>, Lantavex.Base.IComparableByKey<personsettingspersongroup>
      { 
          #region Attributes
          
          
           private int _id;
          
           
           private int _pssetnr;
          
           
           /// <summary>
           /// Nullable target id paired with the _persongroup reference; neither setter updates the
           /// other.
           /// </summary>
           private  Nullable<int> _persongroupid;
          
              #endregion              
              
                #region Relations

			   private persongroup _persongroup ;
          
			   private personsettingsset _personsettingsset ;
          
              #endregion
              
              #region Properties
          public  int id
          {
              get
              {
                  return _id;
              }
              set
              {
                 				
				SetProperty (ref _id,value,"id");
              }
          }     
           public  int pssetnr
          {
              get
              {
                  return _pssetnr;
              }
              set
              {
                 				
				SetProperty (ref _pssetnr,value,"pssetnr");
              }
          }     
           public  Nullable<int> persongroupid
          {
              get
              {
                  return _persongroupid;
              }
              set
              {
                 				
				SetProperty (ref _persongroupid,value,"persongroupid");
              }
          }     
           public virtual  persongroup persongroup
          {
              get
              {
                  return _persongroup;
              }
              set
			  {
                 				
				SetProperty (ref _persongroup,value,"persongroup");
              }
          }     
           public virtual  personsettingsset personsettingsset
          {
              get
              {
                  return _personsettingsset;
              }
              set
			  {
                 				
				SetProperty (ref _personsettingsset,value,"personsettingsset");
              }
          }   
               #endregion
         public  bool KeyEquals(personsettingspersongroup other) 
         { 
     		// Keyed by id alone; pssetnr and persongroupid do not affect the match.
     		return (this.id==other.id); 
         }
          public Expression<Func<personsettingspersongroup, bool>> GetKeyComparer()
         {
            // Expression-tree form of the id comparison, reading this.id when the tree is
            // evaluated.
            return other => 
       (this.id==other.id);
         }          
     } 
} 
