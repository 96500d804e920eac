namespace Update.LibCurl
{
    #region Enums 

    /// <summary>
    /// These members take implicit sequential values that must equal the native libcurl constants.
    /// Reordering or inserting one shifts every later value; here CURLINFO_END is 7.
    /// </summary>
    public enum CURLINFOTYPE
    {
        CURLINFO_TEXT = 0,
        CURLINFO_HEADER_IN,    /* 1 */
        CURLINFO_HEADER_OUT,    /* 2 */
        CURLINFO_DATA_IN,    /* 3 */
        CURLINFO_DATA_OUT,    /* 4 */
        CURLINFO_SSL_DATA_IN,    /* 5 */
        CURLINFO_SSL_DATA_OUT,    /* 6 */
        CURLINFO_END
    }

    /// <summary>
    /// CURL_FORMADD_LAST is 8. The *_LAST members in these enums are end markers, not values to
    /// pass or expect.
    /// </summary>
    public enum CURLFORMcode
    {
        CURL_FORMADD_OK, /* first, no error */

        CURL_FORMADD_MEMORY,
        CURL_FORMADD_OPTION_TWICE,
        CURL_FORMADD_NULL,
        CURL_FORMADD_UNKNOWN_OPTION,
        CURL_FORMADD_INCOMPLETE,
        CURL_FORMADD_ILLEGAL_ARRAY,
        CURL_FORMADD_DISABLED, /* libcurl was built with this disabled */

        CURL_FORMADD_LAST /* last */
    }

    public enum CURLIOCMD
    {
        CURLIOCMD_NOP,        /* no operation */
        CURLIOCMD_RESTARTREAD, /* restart */
        CURLIOCMD_LAST /* never use */
    }

    public enum CURLIOERR
    {
        CURLIOE_OK,            /* okay so far/this time */
        CURLIOE_UNKNOWNCMD,    /* no idea what this is */
        CURLIOE_FAILRESTART,   /* failed restarting the read */
        CURLIOE_LAST /* never use */
    }

    public enum CURLMSG
    {
        CURLMSG_NONE, /* first, not used */
        CURLMSG_DONE, /* This easy handle has completed. 'result' contains
                          the CURLcode of the transfer */
        CURLMSG_LAST /* last, not used */
    }

    public enum CURLMcode
    {
        /// <summary>
        /// Starting at -1 makes CURLM_OK 0 and CURLM_LAST 5, matching the native numbering.
        /// </summary>
        CURLM_CALL_MULTI_PERFORM = -1, /* please call curl_multi_perform() soon */
        CURLM_OK,
        CURLM_BAD_HANDLE,      /* the passed-in handle is not a valid CURLM handle */
        CURLM_BAD_EASY_HANDLE, /* an easy handle was not good/valid */
        CURLM_OUT_OF_MEMORY,   /* if you ever get this, you're in deep sh*t */
        CURLM_INTERNAL_ERROR,  /* this is a libcurl bug */
        CURLM_LAST
    }

    /// <summary>
    /// CURLSHE_OK is 0 and CURLSHE_LAST is 5.
    /// </summary>
    public enum CURLSHcode
    {
        CURLSHE_OK,  /* all is fine */
        CURLSHE_BAD_OPTION, /* 1 */
        CURLSHE_IN_USE,     /* 2 */
        CURLSHE_INVALID,    /* 3 */
        CURLSHE_NOMEM,      /* 4 out of memory */
        CURLSHE_LAST        /* never use */
    }

    public enum CURLSHoption
    {
        CURLSHOPT_NONE,      /* don't use */
        CURLSHOPT_SHARE,     /* specify a data type to share */
        CURLSHOPT_UNSHARE,   /* specify which data type to stop sharing */
        CURLSHOPT_LOCKFUNC,   /* pass in a 'curl_lock_function' pointer */
        CURLSHOPT_UNLOCKFUNC, /* pass in a 'curl_unlock_function' pointer */
        CURLSHOPT_USERDATA,  /* pass in a user data pointer used in the lock/unlock
                                callback functions */
        CURLSHOPT_LAST       /* never use */
    }

    /// <summary>
    /// NONE is 0 and is not a usable policy; CURLCLOSEPOLICY_CALLBACK is 5 and LAST is 6.
    /// </summary>
    public enum CURLclosePolicy
    {
        CURLCLOSEPOLICY_NONE, /* first, never use this */

        CURLCLOSEPOLICY_OLDEST,
        CURLCLOSEPOLICY_LEAST_RECENTLY_USED,
        CURLCLOSEPOLICY_LEAST_TRAFFIC,
        CURLCLOSEPOLICY_SLOWEST,
        CURLCLOSEPOLICY_CALLBACK,

        CURLCLOSEPOLICY_LAST /* last, never use this */
    }
    #endregion
}
