/*
 * Declares Messages with one empty nested class that has no members.
 */
namespace Csbehere.commoncs {
    class Messages {
        public class RefreshCurrentPersonFavourites {

        }
    }
}
