using System.Data.Entity;

namespace Lantavex.Entity
{
    /// <summary>
    /// One saved change of an entity: its state before the save and its values before and after.
    /// </summary>
    public class DbChangeValue
    {
        public EntityState State { get; set; }
        public object OldObject { get; set; }
        public object NewObject { get; set; }
    }
}
