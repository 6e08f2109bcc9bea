// Sample: the client template script whose tenant placeholder 004 fills in.
var TENANT_NAME = "$AL$TENANTNAME$AL$";
var EXPORT_ENABLED = true;
