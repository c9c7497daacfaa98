/*
 * Work-time change kinds 0 to 5; beside aliases, only FullPresenceChange adds a value, 5.
 */
namespace JalnoTro
{
    public enum WorkTimeChangeType : short
    {
        Unknown = 0,
        CreatePresence = 1,
        EditPresence = 2,
        DeletePresence = 3,
        DeleteAuthentication = 4,
        PresenceDeletion = DeletePresence,
        manualEdit = EditPresence,
        /// <summary>
        /// Value 3 carries four names, so its text form may be any of them.
        /// </summary>
        manualDelete = DeletePresence,
        // Names the admin client uses for the same values.
        None = Unknown,
        Created = CreatePresence,
        Changed = EditPresence,
        Deleted = DeletePresence,
        PassDeleted = DeleteAuthentication,
        FullPresenceChange = 5,
    }
}
