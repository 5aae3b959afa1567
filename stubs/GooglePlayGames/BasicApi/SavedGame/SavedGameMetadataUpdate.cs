// Stand-in for Google Play Games' SavedGameMetadataUpdate and its Builder: the changes to a saved
// game's details that a commit writes along with the data.
namespace GooglePlayGames.BasicApi.SavedGame
{
    public struct SavedGameMetadataUpdate
    {
        // Null when the commit keeps the description the file has.
        internal string description;

        public struct Builder
        {
            private string description;

            public Builder WithUpdatedDescription(string description)
            {
                this.description = description;
                return this;
            }

            public SavedGameMetadataUpdate Build()
            {
                return new SavedGameMetadataUpdate { description = description };
            }
        }
    }
}
