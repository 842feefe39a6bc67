using System;
using System.Linq;

namespace DRASANEX.Sims4.Network.Consts {
    /// NOPBUF: Reason can't search for proto of some fields
    public enum SocialOpTypes {
        // Keep updated in social_objects.h & vic2_connection.py
        // Enum 0 is non-priviledged public operations only
        PublicMin = 0,
        /*
            Request:
            {
                (Persona) Owner: 
                (Persona) Target: (PersonaName != empty for GPS lookup)
            }
        */
        AddFriend = 0,


        /*
            Request:
            {
                (Persona) Owner: 
                (Persona) Target: (PersonaName != empty for GPS lookup)
            }
        */
        AddIgnore = 1,

        /*
            Request:
            {
                (Persona) Owner: 
            }
        */
        ListFriend = 3,

        /*
            Request:
            {
                (Persona) Owner: 
            }
        */
        ListIgnore = 4,

        /*
            Request:
            {
                (Persona) Owner: 

                (Persona) Target:                   Remove from friend list
                RepeatedField<Persona> TargetList:  Remove list of personas from friend list
                                                        if Target does not exist remove from TargetList
            }
        */
        RemoveFriend = 5,

        /*
            Request:
            {
                (Persona) Owner: 

                (Persona) Target:                   Remove from ignore list
                RepeatedField<Persona> TargetList:  Remove list of personas from ignore list
                                                        if Target does not exist remove from TargetList
            }
        */
        RemoveIgnore = 6,
        /// <summary>
        /// 2, 8, 9 and 13 to 19 have no member.
        /// </summary>
        GetPersonaMatches = 7,

        /*
            Request:
            {
                (Persona) Owner: 
            }
        */
        GetSocialWall = 10,

        /*
            Request:
            {
                (Persona) Owner: 
                (Persona) Target:       post/comment on target's wall if > 0
                (String)  Post:
            }
        */
        PostSocialWall = 11,

        /*
            Request:
            {
                (Persona) Owner: 

                (UInt64) CommentId: the comment to delete
            }
        */
        DeleteSocialWallComment = 12,

        /*
            Request:
            {
                (Persona) Owner: 

                RepeatedField<(Bytes) UpdateDocument>
            }
            *Response to FeedUpdateRequest
        */
        FeedUpdate = 20,
        /*
            Request:
            {
                (Persona) Owner: 

                RepeatedField<(Persona)> Target:
            }
        */
        FeedSubscribe = 21,

        /*
            Request:
            {
                (Persona) Owner: 

                RepeatedField<(Persona)> Target:
            }
        */
        FeedUnsubscribe = 22,

        /*
            Request:
            {
                (Persona) Owner: 
            }
        */
        FeedList = 23,

        /*
            Request:
            {
                (Persona) Owner: 
            }
        */
        GetFeed = 24,

        /*
        Request:
        {
            (Persona) Owner: 
            (Int64) FeedEntryUuid:  The specfic pre-generated feed entry to remove
        }
        */
        FeedRemoveEntry = 25,

        /*
        Request:
        {
            (Persona) Owner: to add subs for
        }
        */
        FeedAddSubs = 26,

        //GetInvitationsRequest:
        /*
            Request:
            {
                (Persona) Owner: 
            }
        */
        ListInvite = 31,

        /*
            Request:
            {
                (Persona) Owner: 
                (Persona) Target:
                (Int64) Uuid:
            }
        */
        AcceptInvite = 32,

        /*
            Request:
            {
                (Persona) Owner: 
                (Persona) Target:
                (Double) Timestamp:
                (Int64) Uuid:
            }
        */
        AddInvite = 33,

        /*
            Request:
            {
                (Persona) Owner: 
                (Persona) Target:
                (Coordinates) Timestamp:

                (Double) Timestamp:
                (Int64) Uuid:

                //Only if Object != ""
                (String) Object:
                (String) Flags:
            }
        */
        InviteSent = 34,

        /*
            Request:
            {
                (Persona) Owner: 
                (Persona) Target:
                (Int64) Uuid:
            }
        */
        RejectInvite = 35,

        /*
            Request:
            {
                (Persona) Owner: 
            }
        */
        ListPendingInvites = 36,

        /*
            Response only:
            {
                (Persona) Owner: 

                //One of errors below may be populated: {
                    (Bool) MaxFriendsExceeded:
                    (String) OriginError:
                    (Bool) TooBusy: Request takes too long
                    (Bool) NoPermission: User does not have permission to perform this operation
                    (Uint32) CassandraConnectionError:
                    
                    // SocialServer Response
                    (Uint32)        error_code    = 7; [default = 0];                    
                //}
            }
        */
        OriginError = 37,

        /*
            Request:
            {
                (Persona) Owner: 

                ( String ) Pattern:
                ( UInt32 ) Page:
            }
        */
        Search = 40,

        /*
            Request:
            {

                (UInt32) Days: 
              
                ...
            }
        */
        GetStatTickerStats = 52,
        /*
            Request:
            {
                (Persona) Owner: 

                (UInt64) CommentId:
            }
        */
        ReportComment = 53,

        /*
            Request:
            {
                (Persona) Player: 
            }
        */
        GpsRequest = 54,
        /*
            Request:
            {
                (Persona) Owner: 
            }
        */
        ReportBio = 55,

        /*
            Request:
            {
                (Persona) Owner: 

                (UInt64) CommentId:
            }
        */
        HideComment = 56,

        /*
            Request:
            {
                (Persona)   PlayerPersonaId:
                (UInt64)    CommentId:
            }
        */
        BroadcastHideComment = 57,

        /*
            Request:
            {
                (String) Id:
            }
        */
        CassandraTest = 58,

        /// <summary>
        /// CancelInvite and the members up to PrivMax have no request layout documented here.
        /// </summary>
        CancelInvite = 59,
        ServiceDown = 60,   // Service is down
        ServiceUp = 61,     // Service is up

        NotifyExchangeComment = 62,
        NotifyExchangeShowcased = 63,
        NotifyExchangeFavoriteAggregate = 64,
        NotifyExchangeDownloadedAggregate = 65,
        NotifyExchangeUpload = 66,
        NotifyExchangeFavorite = 67,
        NotifyExchangeGetFriendsAndSubs = 68,

        FeedFailedTooMany = 69,

        GetPlayerBio = 70,
        SetPlayerBio = 71,

        // Either commentor or profile owner put in NucleusId here
        NotifyProfileComment = 72,
        EnableConditionalTrace = 73,
        FailedThrottled = 74,

        FbEvent = 75,
        DeleteFbEvent = 76,

        GetPlayerFollowers = 77,
        
        MobileHandleClose = 78, // Social Mobile GPS is closing its socket

        GetListIgnore = 79,

        GetPlayerInfoReplyIgnore = 80,
        GetPlayerInfoReplyFollowers = 81,
        GetPlayerInfoReplyFollowing = 82,

        CgGetCandidates = 83,
        CgEvaluationResults = 84,

        // the following are RestService->GPS broadcast only
        BroadcastRemoveCandidateUuid = 85,
        BroadcastCompleteRemoveCandidateUuid = 86,

        /// <summary>
        /// PublicMax equals the last public op, 86. A new public op above 86 must raise PublicMax
        /// too, or a check against the bound will reject it.
        /// </summary>
        PublicMax = 86,

        // Enum 1000+ is privledged admin only
        PrivMin = 1000,
        PrivRequestFriendList = 1010,  //Request PlayerState from GPS
        PrivRequestFriendListResponse = 1011,  //PlayerState response from GPS
        PrivRequestInvitationQuery = 1012,  //Request to query if player is invited to an object on a lot
        PrivRequestInvitationQueryResponse = 1013,  //Response to PrivRequestInvitationQuery
        PrivRequestPendingInvites = 1014,  //Request all pending invites for a player
        PrivRequestPendingInvitesResponse = 1015,  //response to PrivRequestPendingInvites
        PrivRequestNucleusIdFromPersona = 1016,   // Check if there is a PersonaId for NucleusId and Maker service have quick route for answer.
        PrivNucleusIdFromPersonaResponse = 1017,

        PrivChallengeVoteperiodUpdate = 1018,   // Oh hi Rest, notify backend that vote period is over now, for all challenges.
        PrivRemoveCandidateUuid = 1019,         // rest->GPS notified GPS that a chernobyls candidate has been removed. GPS can now evaluate all zones if needed.

        /// <summary>
        /// PrivMax equals PrivRemoveCandidateUuid, 1019. A new privileged op must raise it in the
        /// same way.
        /// </summary>
        PrivMax = 1019,
    }
}
