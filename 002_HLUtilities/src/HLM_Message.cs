namespace HLUtilities
{
    /// <summary>
    /// HL message IDs, read from the 16-bit ID field of the header; values as in SyroTix.HLConstants.
    /// Some messages stand under two names (the 003 parts use the HL_MESSAGE_ prefix): the aliases
    /// carry equal values so that the unpack switches match either name.
    /// </summary>
    public enum HLM_Message : short
    {
        HLM_CLIENTLOGINREJECTED_A = 13,
        HLM_CHALLENGESTRING_Q = 14,
        HLM_CHALLENGESTRING_A = 15,
        HLM_ChallengeString_A = HLM_CHALLENGESTRING_A,
        HLM_CLIENTLOGIN_Q = 27,
        HLM_CLIENTLOGIN_A = 28,

        HLM_SERVERSOFT_ERROR = 18000,
        HL_MESSAGE_SERVERERROR = HLM_SERVERSOFT_ERROR,

        // The unnamed pair between EXISTINGKEYSDATA (18155/18156) and GETSYSTEMKEYSDATA (18159/18160).
        HLM_KEYMANAGER_GETSYSTEMID_Q = 18157,
        HLM_KEYMANAGER_GETSYSTEMID_A = 18158,
        HLM_GETSYSTEMID_ANSWER = HLM_KEYMANAGER_GETSYSTEMID_A,

        HL_MESSAGE_REGISTERUSER_Q = 18165,
        HL_MESSAGE_REGISTERUSER_A = 18166,
        HL_MESSAGE_GETUSER_REG_Q = 18167,
        HL_MESSAGE_GETUSER_REG_A = 18168,
        HL_MESSAGE_GETLIST_REGIONS_Q = 18169,
        HL_MESSAGE_GETLIST_REGIONS_A = 18170,
        HL_MESSAGE_GETLIST_COUNTRIES_Q = 18171,
        HL_MESSAGE_GETLIST_COUNTRIES_A = 18172,
        HL_MESSAGE_GETLIST_STATES_Q = 18173,
        HL_MESSAGE_GETLIST_STATES_A = 18174,
    }
}
