/*
 * A friend who can be tagged: adds a non-empty taggable ID and a picture description to the base
 * friend's name.
 */
using System;

namespace SelriRo.Game
{	
	public class TaggableFriendInfo : FacebookFriendInfo
	{
        #region Properties

		public string TaggableID
		{
			get;
			private set;
		}
		public FacebookFriendPictureInfo PictureInfo
		{			
            get;
            private set;
		}
        #endregion

        #region Contructor/Destructor
		public TaggableFriendInfo(string taggableID, string name, FacebookFriendPictureInfo pictureInfo) : base(name)
		{
			if (string.IsNullOrEmpty(taggableID))
			{
				throw new ArgumentException("Taggable id cannot be empty or null");
			}
			
			// A picture equal to default(FacebookFriendPictureInfo), such as an uninitialized
			// value, is rejected. GetTaggableFriends relies on this throw to fail its whole list.
			if (pictureInfo == default(FacebookFriendPictureInfo))
			{
				throw new ArgumentException("Friends picture cannot be empty");
			}

			TaggableID = taggableID;
			PictureInfo = pictureInfo;
		}
        #endregion
    }
}
