namespace landetro.keys.decoder {
    
    /// <remarks/>
    public enum functions {
        
        /// <remarks/>
        noop,
        
        /// <remarks/>
        isflagset,
        
        /// <remarks/>
        getevalperiod,
        
        /// <remarks/>
        ismcenabled,
        
        /// <remarks/>
        ismcexpired,
        
        /// <remarks/>
        getmcmonths,
        
        /// <remarks/>
        getpurchaseyear,
        
        /// <remarks/>
        getpurchasemonth,
        
        /// <remarks/>
        getpurchaseday,
        
        /// <remarks/>
        isunlimited,
        
        /// <remarks/>
        getnum,
        
        /// <remarks/>
        check,
        
        /// <remarks/>
        fnc_str_getguid,
        
        /// <remarks/>
        fnc_isnfr,
    }
    
    /// <remarks/>
    public enum infotypes {
        
        /// <remarks/>
        users,
        
        /// <remarks/>
        lines,
        
        /// <remarks/>
        sites,
        
        /// <remarks/>
        smsusers,
        
        /// <remarks/>
        servers,
        
        /// <remarks/>
        workstations,
        
        /// <remarks/>
        computers,
        
        /// <remarks/>
        mailboxes,
        
        /// <remarks/>
        edition,
        
        /// <remarks/>
        upgmonths,
        
        /// <remarks/>
        ips,
        
        /// <remarks/>
        wksips,
    }
    
    /// <remarks/>
    public enum errorcodes {
        
        /// <remarks/>
        @error = -1,
        
        /// <remarks/>
        decodeerror = -2,
        
        /// <remarks/>
        invalidkey = -3,
        
        /// <remarks/>
        functionfailed = -4,
        
        /// <remarks/>
        invalidparams = -5,
        
        /// <remarks/>
        invalidfunction = -6,
    }
}
