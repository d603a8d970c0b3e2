/*
 * Holds a social login payload for either Google or Facebook, tagged by iLoginType, plus a plain
 * promotion event record. Callers fill one provider through its setter and reset everything with
 * Clear.
 */
using UnityEngine;
using Defines;

namespace Defines
{
    public class STLOGIN_DATA
    {
        /// <summary>
        /// -1 means no provider is set; the setters store ACCOUNT_TYPE.GP or ACCOUNT_TYPE.FB cast
        /// to int.
        /// </summary>
        public int iLoginType;
        public FaceBookData stFaceBook;
        public GoogleData stGoogle;

        public struct FaceBookData
        {
            public string strEmail;
            public string strName;
            public int iGender;
            public string strUserKey;
            public string strProfileImg;
        }

        public struct GoogleData
        {
            public string strEmail;
            public string strGoogleToken;
        }

        /// <summary>
        /// Fresh structs leave every string null, whereas Clear later sets them to empty strings,
        /// so callers may see either.
        /// </summary>
        public STLOGIN_DATA()
        {
            stGoogle = new GoogleData();
            stFaceBook = new FaceBookData();
            iLoginType = -1;
        }

        public void SetGoogleData(string email, string token)
        {
            iLoginType = (int)ACCOUNT_TYPE.GP;
            // Writes go straight into the struct field held by this object; setting one provider
            // leaves the other provider's values in place.
            stGoogle.strEmail = email;
            stGoogle.strGoogleToken = token;
        }

        public void SetFaceBookData(string email, string name, int gender, string userkey, string img)
        {
            iLoginType = (int)ACCOUNT_TYPE.FB;
            stFaceBook.strEmail = email;
            stFaceBook.strName = name;
            stFaceBook.strProfileImg = img;
            stFaceBook.strUserKey = userkey;
            stFaceBook.iGender = gender;
        }

        public void Clear()
        {
            iLoginType = -1;
            stGoogle.strEmail = string.Empty;
            stGoogle.strGoogleToken = string.Empty;
            stFaceBook.strEmail = string.Empty;
            stFaceBook.strName = string.Empty;
            stFaceBook.strProfileImg = string.Empty;
            stFaceBook.strUserKey = string.Empty;
            stFaceBook.iGender = 0;
        }
    }

    public class STEvent
    {
        public int iLanguageID;
        public byte iPromotionID;
        public string strPromotionTitle = string.Empty;
        public string strPromotionImgUrl = string.Empty;
        public string strPromotionUrl = string.Empty;
    }
}
