// Before the hot fix.
var TENANT_NAME = "TenantA";
