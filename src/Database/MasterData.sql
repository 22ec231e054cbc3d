-- Rows of the master (taxonomy) database: a small part of the MCA cost audit taxonomy (prefix in-ca).
-- Run after MasterDatabase.sql. Element ids are prefix_name; rule elements are prefix:name (XPath form).
-- Applicability: 0 = cost audit report, 1 = cost compliance report (report category), CA / CC = the cost
-- audit / cost compliance markers. Dimensional values are written with ItemName = the axis and
-- ItemNote = the domain member (they become the dimension and suffix of a fact).

-- Elements
INSERT INTO Element (ElementId, ElementName, Label, DataType, ElementType, PeriodType, Unit, Context, Schedule, Sequence, IsAbstract, IsTupleChild, IsHeader, IsTable, Applicability, MemberIds) VALUES
('in-ca_CorporateIdentityNumber', 'in-ca_CorporateIdentityNumber', 'Corporate identity number', 'xbrli:stringitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 10, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_NameOfCompany', 'in-ca_NameOfCompany', 'Name of the company', 'xbrli:stringitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 20, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_PermanentAccountNumberOfCompany', 'in-ca_PermanentAccountNumberOfCompany', 'Permanent account number of the company', 'in-ca-types:panitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 30, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_CategoryOfReport', 'in-ca_CategoryOfReport', 'Category of the report', 'xbrli:stringitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 40, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_NatureOfReport', 'in-ca_NatureOfReport', 'Nature of the report', 'in-ca-types:natureofreportitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 50, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_TypeOfReport', 'in-ca_TypeOfReport', 'Type of the report', 'in-ca-types:typeofreportitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 60, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_ReportingCurrency', 'in-ca_ReportingCurrency', 'Reporting currency', 'xbrli:stringitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 70, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_DateOfStartOfReportingPeriod', 'in-ca_DateOfStartOfReportingPeriod', 'Date of start of the reporting period', 'xbrli:dateitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 80, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_DateOfEndOfReportingPeriod', 'in-ca_DateOfEndOfReportingPeriod', 'Date of end of the reporting period', 'xbrli:dateitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 90, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_NumberOfMonthsInReportingPeriod', 'in-ca_NumberOfMonthsInReportingPeriod', 'Number of months in the reporting period', 'xbrli:integeritemtype', 'item', 'duration', 'pure', NULL, 'CompanyInformation', 100, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_NameOfCostAuditor', 'in-ca_NameOfCostAuditor', 'Name of the cost auditor', 'xbrli:stringitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 110, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_WhetherCostAuditorIsFirm', 'in-ca_WhetherCostAuditorIsFirm', 'Whether the cost auditor is a firm', 'in-ca-types:yesnoitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 120, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_MembershipNumberOfCostAuditor', 'in-ca_MembershipNumberOfCostAuditor', 'Membership number of the cost auditor', 'xbrli:stringitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 130, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_FirmRegistrationNumberOfCostAuditor', 'in-ca_FirmRegistrationNumberOfCostAuditor', 'Firm registration number of the cost auditor', 'xbrli:stringitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 140, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_DateOfAppointmentOfCostAuditor', 'in-ca_DateOfAppointmentOfCostAuditor', 'Date of appointment of the cost auditor', 'xbrli:dateitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 150, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_DateOfSigningOfCostAuditReport', 'in-ca_DateOfSigningOfCostAuditReport', 'Date of signing of the cost audit report', 'xbrli:dateitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 160, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_DateOfBoardMeeting', 'in-ca_DateOfBoardMeeting', 'Date of the board meeting approving the cost statements', 'xbrli:dateitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 170, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_WhetherPreviousYearFiguresAreApplicable', 'in-ca_WhetherPreviousYearFiguresAreApplicable', 'Whether previous year figures are applicable', 'xbrli:booleanitemtype', 'item', 'duration', NULL, NULL, 'CompanyInformation', 180, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_ProductAxis', 'in-ca_ProductAxis', 'Products or services [Axis]', 'domaintypedimension', 'dimensionitem', 'duration', NULL, NULL, 'ProductDetails', 200, 1, 0, 0, 1, 'CA,CC', NULL),
('in-ca_ProductOrServiceCode', 'in-ca_ProductOrServiceCode', 'CETA code of the product or service', 'in-ca-types:cetacodeitemtype', 'item', 'duration', NULL, NULL, 'ProductDetails', 210, 0, 0, 0, 0, 'CA,CC', 'in-ca_ProductAxis#in-ca_AllProductsMember'),
('in-ca_ProductOrServiceName', 'in-ca_ProductOrServiceName', 'Name of the product or service', 'xbrli:stringitemtype', 'item', 'duration', NULL, NULL, 'ProductDetails', 220, 0, 0, 0, 0, 'CA,CC', 'in-ca_ProductAxis#in-ca_AllProductsMember'),
('in-ca_TypeOfSale', 'in-ca_TypeOfSale', 'Type of sale', 'in-ca-types:typeofsaleitemtype', 'item', 'duration', NULL, NULL, 'ProductDetails', 230, 0, 0, 0, 0, 'CA,CC', NULL),
('in-ca_QuantityProduced', 'in-ca_QuantityProduced', 'Quantity produced', 'xbrli:decimalitemtype', 'item', 'duration', 'pure', NULL, 'ProductDetails', 240, 0, 0, 0, 0, 'CA,CC', NULL),
('in-ca_InstalledCapacity', 'in-ca_InstalledCapacity', 'Installed capacity', 'xbrli:decimalitemtype', 'item', 'duration', 'pure', NULL, 'QuantitativeInformation', 250, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_CapacityUtilisation', 'in-ca_CapacityUtilisation', 'Capacity utilisation', 'num:percentitemtype', 'item', 'duration', 'percent', NULL, 'QuantitativeInformation', 260, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_ShareOfProductInTurnover', 'in-ca_ShareOfProductInTurnover', 'Share of the product in the turnover', 'num:percentitemtype', 'item', 'duration', 'percent', NULL, 'QuantitativeInformation', 270, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_MaterialCost', 'in-ca_MaterialCost', 'Material cost', 'xbrli:monetaryitemtype', 'item', 'duration', 'INR', NULL, 'CostStatement', 300, 0, 0, 0, 0, '0,CA', NULL),
('in-ca_EmployeeCost', 'in-ca_EmployeeCost', 'Employee cost', 'xbrli:monetaryitemtype', 'item', 'duration', 'INR', NULL, 'CostStatement', 310, 0, 0, 0, 0, '0,CA', NULL),
('in-ca_DirectExpenses', 'in-ca_DirectExpenses', 'Direct expenses', 'xbrli:monetaryitemtype', 'item', 'duration', 'INR', NULL, 'CostStatement', 320, 0, 0, 0, 0, '0,CA', NULL),
('in-ca_CostOfProduction', 'in-ca_CostOfProduction', 'Cost of production', 'xbrli:monetaryitemtype', 'item', 'duration', 'INR', NULL, 'CostStatement', 330, 0, 0, 0, 0, '0,CA', NULL),
('in-ca_NetSalesRealisation', 'in-ca_NetSalesRealisation', 'Net sales realisation', 'xbrli:monetaryitemtype', 'item', 'duration', 'INR', NULL, 'ProfitabilityStatement', 400, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_CostOfSales', 'in-ca_CostOfSales', 'Cost of sales', 'xbrli:monetaryitemtype', 'item', 'duration', 'INR', NULL, 'ProfitabilityStatement', 410, 0, 0, 0, 0, '0,1,CA,CC', NULL),
('in-ca_MarginOnSales', 'in-ca_MarginOnSales', 'Margin on sales', 'xbrli:monetaryitemtype', 'item', 'duration', 'INR', NULL, 'ProfitabilityStatement', 420, 0, 0, 0, 0, '0,1,CA,CC', NULL);

-- Members of the product axis (ParentId = axis/parent member, MemberPath = axis/member)
INSERT INTO DimensionMember (MemberId, ElementId, ParentId, Dimension, Axis, Member, ParentMember, MemberPath, MemberIds, Schedule, Label, value, IsDefault) VALUES
('in-ca_ProductAxis', 'in-ca_ProductAxis', 'in-ca_ProductAxis/in-ca_ProductAxis', 'in-ca_ProductAxis', 'in-ca_ProductAxis', NULL, NULL, 'in-ca_ProductAxis', NULL, 'ProductDetails', 'Products or services [Axis]', 'Products', 0),
('in-ca_AllProductsMember', 'in-ca_ProductAxis', 'in-ca_ProductAxis/in-ca_ProductAxis', 'in-ca_ProductAxis', 'in-ca_ProductAxis', 'in-ca_AllProductsMember', 'in-ca_ProductAxis', 'in-ca_ProductAxis/in-ca_AllProductsMember', 'in-ca_ProductAxis#in-ca_AllProductsMember', 'ProductDetails', 'All products [domain]', 'All products', 1),
('in-ca_ProductOneMember', 'in-ca_ProductAxis', 'in-ca_ProductAxis/in-ca_AllProductsMember', 'in-ca_ProductAxis', 'in-ca_ProductAxis', 'in-ca_ProductOneMember', 'in-ca_AllProductsMember', 'in-ca_ProductAxis/in-ca_ProductOneMember', 'in-ca_ProductAxis#in-ca_ProductOneMember', 'ProductDetails', 'Product 1 [member]', 'Product 1', 0),
('in-ca_ProductTwoMember', 'in-ca_ProductAxis', 'in-ca_ProductAxis/in-ca_AllProductsMember', 'in-ca_ProductAxis', 'in-ca_ProductAxis', 'in-ca_ProductTwoMember', 'in-ca_AllProductsMember', 'in-ca_ProductAxis/in-ca_ProductTwoMember', 'in-ca_ProductAxis#in-ca_ProductTwoMember', 'ProductDetails', 'Product 2 [member]', 'Product 2', 0);

-- Options: standalone = standalone report only, consolidated = consolidated report only,
-- current = current year only, shareholding = shares that must total 100%
INSERT INTO ItemOption (Element, OptionType) VALUES
('in-ca_DateOfAppointmentOfCostAuditor', 'current'),
('in-ca_DateOfSigningOfCostAuditReport', 'current'),
('in-ca_DateOfBoardMeeting', 'current'),
('in-ca_CapacityUtilisation', 'standalone'),
('in-ca_ShareOfProductInTurnover', 'shareholding');

-- Item types with a list of values (Kind enumeration) or a fixed length and pattern
INSERT INTO Enumeration (TypeName, Kind, Choices, Length, Pattern) VALUES
('in-ca-types:natureofreportitemtype', 'enumeration', 'Standalone|Consolidated', NULL, NULL),
('in-ca-types:typeofreportitemtype', 'enumeration', 'Original|Revised', NULL, NULL),
('in-ca-types:typeofsaleitemtype', 'enumeration', 'Domestic|Export|Captive', NULL, NULL),
('in-ca-types:yesnoitemtype', 'enumeration', 'Yes|No', NULL, NULL),
('in-ca-types:panitemtype', 'pattern', NULL, 10, '[A-Z]{5}[0-9]{4}[A-Z]'),
('in-ca-types:cetacodeitemtype', 'pattern', NULL, 8, '[0-9]{8}');

-- Calculation links: OrderId = Sequence of the element, ParentKey and TotalId = Sequence of its total (IsGroup = 1),
-- LinkId = OrderId of the element whose value this one repeats (NULL: a value of its own, which a cell can be tagged with)
INSERT INTO Ordering (OrderId, LinkId, ParentKey, TotalId, Weight, IsGroup, IsList) VALUES
(300, NULL, '330', 330, 1, 0, 0),
(310, NULL, '330', 330, 1, 0, 0),
(320, NULL, '330', 330, 1, 0, 0),
(330, NULL, NULL, NULL, 1, 1, 0),
(400, NULL, '420', 420, 1, 0, 0),
(410, NULL, '420', 420, -1, 0, 0),
(420, NULL, NULL, NULL, 1, 1, 0);

-- Product groups by CETA code (checked against the product names)
INSERT INTO ProductGroup (GroupCode, GroupName) VALUES
(17011490, 'Cane sugar'),
(25232910, 'Portland cement'),
(30049099, 'Medicaments for retail sale'),
(72083990, 'Hot-rolled flat products of non-alloy steel');

-- Validation rules. RuleType is the rule code of the validators; Applicability CA / CC selects the rules of the
-- cost audit / cost compliance validator, the general validator reads every row. Rules whose element is not in
-- this small element set stay idle until the element is added.
INSERT INTO ValidationRule (RuleId, RuleType, Element, Tag, Parameter1, Parameter2, Parameter3, Parameter4, Parameter5, Schedule, Message, Applicability) VALUES
(1, 'REQUIRED', 'in-ca:NetSalesRealisation', NULL, NULL, NULL, NULL, NULL, NULL, 'ProfitabilityStatement', 'Net sales realisation is required for every period.', '0,1,CA,CC'),
(2, 'current', 'in-ca:CorporateIdentityNumber', NULL, NULL, NULL, NULL, NULL, NULL, 'CompanyInformation', 'The CIN is given for the current year only.', '0,1,CA,CC'),
(3, 'MANDATORY', 'in-ca:QuantityProduced', NULL, 'in-ca:InstalledCapacity', NULL, NULL, NULL, NULL, 'ProductDetails', 'The installed capacity is required with the quantity produced.', '0,1,CA,CC'),
(4, 'MEMBERREQUIRED', 'in-ca:ProductOrServiceName', NULL, 'in-ca:ProductAxis', 'in-ca:ProductAxis', NULL, NULL, NULL, 'ProductDetails', 'Every product row needs a name.', 'CA,CC'),
(5, 'DEPENDENCY', 'in-ca:MaterialCost', NULL, NULL, NULL, NULL, NULL, NULL, 'CostStatement', 'The material cost must not be negative.', '0,1,CA,CC'),
(6, 'SUMMATION', 'in-ca:DateOfSigningOfCostAuditReport', NULL, 'in-ca:DateOfAppointmentOfCostAuditor', NULL, NULL, NULL, NULL, 'CompanyInformation', 'The report is signed within 18 months of the appointment.', '0,1,CA,CC'),
(7, 'MONTHCOUNT', 'in-ca:NumberOfMonthsInReportingPeriod', NULL, 'in-ca:DateOfEndOfReportingPeriod', 'in-ca:DateOfStartOfReportingPeriod', NULL, NULL, NULL, 'CompanyInformation', 'The number of months matches the reporting period.', 'CA,CC'),
(8, 'DIFFERENT', 'in-ca:DateOfSigningOfCostAuditReport', NULL, NULL, NULL, NULL, NULL, NULL, 'CompanyInformation', 'The signing date is not in the future.', '0,1,CA,CC'),
(9, 'DATEORDER', 'in-ca:WhetherPreviousYearFiguresAreApplicable', NULL, 'true', 'in-ca:CostOfSales', NULL, NULL, NULL, 'CompanyInformation', 'Previous year figures need the cost of sales.', '0,1,CA,CC'),
(10, 'VALUEDEPENDENCY', 'in-ca:TypeOfReport', NULL, 'Revised', 'in-ca:DateOfBoardMeeting', NULL, NULL, NULL, 'CompanyInformation', 'A revised report needs the date of the board meeting.', 'CA,CC'),
(11, 'PERCENT', 'in-ca:PermanentAccountNumberOfCompany', NULL, NULL, NULL, NULL, NULL, NULL, 'CompanyInformation', 'The PAN of the company must be valid.', '0,1,CA,CC'),
(12, 'PAN', 'in-ca:WhetherCostAuditorIsFirm', NULL, 'in-ca:FirmRegistrationNumberOfCostAuditor', 'in-ca:MembershipNumberOfCostAuditor', NULL, NULL, NULL, 'CompanyInformation', 'A firm of cost auditors needs its registration number.', '0,1,CA,CC'),
(13, 'NONNEGATIVE', 'in-ca:QuantityProduced', NULL, 'in-ca:InstalledCapacity', NULL, NULL, NULL, NULL, 'ProductDetails', 'The quantity produced must not exceed the installed capacity.', '0,1,CA,CC'),
(14, 'CIN', 'in-ca:NameOfCostAuditor', NULL, 'in-ca:NameOfCompany', NULL, NULL, NULL, NULL, 'CompanyInformation', 'The cost auditor differs from the company.', '0,1,CA,CC'),
(15, 'TABLEREQUIRED', 'in-ca:ProductAxis', NULL, NULL, NULL, NULL, NULL, NULL, 'ProductDetails', 'The product table needs at least one row.', 'CA,CC'),
(16, 'TABLEDEPENDENCY', 'in-ca:ProductAxis', NULL, 'in-ca:NetSalesRealisation', '0', NULL, NULL, NULL, 'ProductDetails', 'Sales need rows in the product table.', 'CA,CC'),
(17, 'TABLEELEMENTS', 'in-ca:ProductAxis', NULL, 'in-ca:ProductOrServiceCode,in-ca:ProductOrServiceName', NULL, NULL, 'in-ca_AllProductsMember', NULL, 'ProductDetails', 'Every product row needs its code and name.', 'CA,CC'),
(18, 'TUPLE', 'in-ca:ReportingCurrency', NULL, NULL, NULL, NULL, NULL, NULL, 'CompanyInformation', 'The reporting currency is INR.', '0,1,CA,CC'),
(19, 'TABLESUM', 'in-ca:QuantityProduced', NULL, 'in-ca:QuantityProduced', 'rows', NULL, NULL, NULL, 'ProductDetails', 'The product rows add up to the total quantity.', 'CA,CC'),
(20, 'TRUEINCONTEXT', 'in-ca:WhetherPreviousYearFiguresAreApplicable', NULL, 'in-ca:WhetherPreviousYearFiguresAreApplicable', 'in-ca:ProductAxis', NULL, NULL, NULL, 'CompanyInformation', 'The answer must be true in each period.', 'CA,CC'),
(21, 'UNIQUE', 'in-ca:ProductOrServiceCode', NULL, NULL, NULL, NULL, NULL, NULL, 'ProductDetails', 'A product code is given once per row set.', '0,1,CA,CC'),
(22, 'VICEVERSA', 'in-ca:QuantityProduced', NULL, 'in-ca:ProductOrServiceCode', NULL, NULL, NULL, 'in-ca_AllProductsMember', 'ProductDetails', 'Quantity and product code go together.', 'CA,CC'),
(23, 'ROWCOUNT', 'in-ca:ProductAxis', NULL, 'in-ca:NumberOfProductsManufactured', NULL, NULL, NULL, NULL, 'ProductDetails', 'The number of product rows matches the number of products.', 'CA,CC'),
(24, 'NOTINPREVIOUSYEAR', 'in-ca:ProductOrServiceName', NULL, 'in-ca:ProductOrServiceCode', 'in-ca:ProductOrServiceName', 'in-ca:ProductAxis', 'in-ca_AllProductsMember', 'in-ca_AllProductsMember', 'ProductDetails', 'A product row is not repeated from another period.', 'CA,CC'),
(25, 'TOTAL100', 'in-ca:ShareOfProductInTurnover', NULL, NULL, NULL, NULL, NULL, NULL, 'QuantitativeInformation', 'The shares of the products total 100%.', 'CA,CC'),
(26, 'PRODUCTGROUP', 'in-ca:ProductOrServiceName', NULL, 'in-ca:ProductOrServiceCode', NULL, NULL, NULL, NULL, 'ProductDetails', 'The product name matches its CETA code.', 'CA,CC'),
(27, 'SAMEPRODUCTCOLUMN', 'in-ca:QuantityProduced', NULL, 'in-ca:InstalledCapacity', 'in-ca:WhetherPreviousYearFiguresAreApplicable', NULL, 'in-ca_AllProductsMember', NULL, 'ProductDetails', 'The same product rows are given in every column.', 'CA,CC'),
(28, 'PREVIOUSYEARPRODUCT', 'in-ca:WhetherPreviousYearFiguresAreApplicable', NULL, 'in-ca:QuantityProduced', 'in-ca_AllProductsMember', 'Quantity produced,Quantity produced,Quantity produced', 'in-ca_AllProductsMember,in-ca_AllProductsMember,in-ca_AllProductsMember', NULL, 'ProductDetails', 'Product rows of the previous year are given.', 'CA,CC'),
(29, 'TABLETOTAL', 'in-ca:CostOfProduction', NULL, 'in-ca_AllProductsMember', 'in-ca_AllProductsMember', 'total', 'in-ca:MaterialCost', NULL, 'CostStatement', 'The cost of production matches the product table.', 'CA,CC'),
(30, 'ROWSUM', 'in-ca:CostOfProduction', NULL, 'in-ca:MaterialCost,in-ca:EmployeeCost,in-ca:DirectExpenses', 'in-ca_AllProductsMember', 'in-ca_AllProductsMember', NULL, NULL, 'CostStatement', 'The cost of production of a product is the sum of its costs.', 'CA,CC'),
(31, 'MATERIALCONSUMED', 'in-ca:MaterialCost', NULL, 'in-ca_AllProductsMember', 'in-ca_AllProductsMember', 'in-ca_AllProductsMember', 'in-ca:ProductOrServiceCode,in-ca:CostOfProduction', 'in-ca_AllProductsMember,in-ca_AllProductsMember,in-ca_AllProductsMember', 'CostStatement', 'The material consumed matches the products.', 'CA,CC'),
(32, 'COLUMNPAIR', 'in-ca:QuantityProduced', NULL, 'in-ca_AllProductsMember', 'in-ca_AllProductsMember,Installed capacity', NULL, NULL, NULL, 'ProductDetails', 'Every product with a quantity has a capacity row.', 'CA,CC'),
(33, 'DATELIMIT', 'in-ca:DateOfEndOfReportingPeriod', NULL, 'after|2014-04-01', 'in-ca:ProductOrServiceCode', 'in-ca_ProductAxis', 'in-ca_AllProductsMember', NULL, 'CompanyInformation', 'Reports after 1 April 2014 give the CETA codes.', 'CA,CC'),
(34, 'DATECOMPARE', 'in-ca:DateOfSigningOfCostAuditReport', NULL, '>', 'in-ca:DateOfBoardMeeting', NULL, NULL, NULL, 'CompanyInformation', 'The report is signed after the board meeting.', 'CA,CC'),
(35, 'AUDITORCOUNT', 'in-ca:NumberOfCostAuditors', NULL, 'in-ca:NameOfCostAuditor', 'in-ca:DateOfEndOfReportingPeriod', 'in-ca_CostAuditorAxis', 'in-ca_AllCostAuditorsMember', 'in-ca_AllCostAuditorsMember', 'CompanyInformation', 'The number of cost auditors matches the auditors given.', 'CA,CC'),
(36, 'COSTCONSUMED', 'in-ca:MaterialCost', NULL, 'in-ca_ProductAxis|in-ca_AllProductsMember', 'in-ca_ProductAxis|in-ca_AllProductsMember', NULL, NULL, NULL, 'CostStatement', 'Material cost by product needs the product table.', 'CA,CC'),
(37, 'PRODUCTVALUE', 'in-ca:NetSalesRealisation', NULL, 'in-ca_ProductAxis|in-ca_AllProductsMember', 'in-ca:NetSalesRealisation|in-ca:NetSalesRealisation', 'in-ca_ProductAxis', 'in-ca_AllProductsMember|in-ca_AllProductsMember', NULL, 'ProfitabilityStatement', 'Domestic and export sales match the product rows.', 'CA,CC'),
(38, 'MEMBERSUM', 'in-ca:QuantityProduced', NULL, NULL, 'in-ca:QuantityProduced', 'in-ca_ProductAxis|in-ca_AllProductsMember', NULL, NULL, 'ProductDetails', 'The total quantity is the sum of the product rows.', 'CA,CC'),
(39, 'YESINMEMBER', 'in-ca:WhetherPreviousYearFiguresAreApplicable', NULL, NULL, NULL, NULL, NULL, NULL, 'CompanyInformation', 'At least one answer is true.', 'CA,CC'),
(40, 'MEMBERVALUE', 'in-ca:TypeOfSale', NULL, 'Export', 'in-ca:ProductOrServiceName', NULL, 'in-ca_ProductAxis|in-ca_AllProductsMember', 'in-ca_ProductAxis|in-ca_AllProductsMember', 'ProductDetails', 'Export rows give the same product name.', 'CA,CC'),
(41, 'COSTSUMMATION', 'in-ca:CostOfProduction', NULL, 'in-ca:ProductOrServiceName', 'in-ca_ProductAxis|in-ca_AllProductsMember', 'in-ca_ProductAxis|in-ca_AllProductsMember', NULL, NULL, 'CostStatement', 'The cost of production of a product group is the sum of its products.', 'CA,CC'),
(42, 'NETSUMMATION', 'in-ca:CostOfSales', NULL, 'in-ca_ProductAxis', 'in-ca_AllProductsMember', NULL, NULL, NULL, 'ProfitabilityStatement', 'The cost of sales is the sum of the product rows.', 'CA,CC'),
(43, 'TABLEONVALUE', 'in-ca:NetSalesRealisation', NULL, 'in-ca_ProductAxis', 'in-ca_AllProductsMember', 'in-ca_ProductAxis', 'in-ca_AllProductsMember', NULL, 'ProfitabilityStatement', 'Sales by product need the product table.', 'CA,CC'),
(44, 'SAMECOLUMN', 'in-ca:TypeOfSale', NULL, 'in-ca:ProductOrServiceName', NULL, 'in-ca:TypeOfSale', 'in-ca:ProductOrServiceName|in-ca_ProductAxis|in-ca_AllProductsMember', 'in-ca:ProductOrServiceName|in-ca_ProductAxis|in-ca_AllProductsMember', 'ProductDetails', 'Rows of the same product agree.', 'CA,CC'),
(45, 'ATLEASTONE', 'in-ca:NameOfCostAuditor', NULL, NULL, NULL, NULL, NULL, NULL, 'CompanyInformation', 'The name of the cost auditor is given.', '0,1'),
(46, 'ONEOF', 'in-ca:NameOfCostAuditor', NULL, 'in-ca:MembershipNumberOfCostAuditor,in-ca:FirmRegistrationNumberOfCostAuditor', NULL, NULL, NULL, NULL, 'CompanyInformation', 'A membership or firm number needs the name of the cost auditor.', '0,1'),
(47, 'DIFFERENTFROM', 'in-ca:NameOfCostAuditor', NULL, 'in-ca:NameOfCompany', NULL, NULL, NULL, NULL, 'CompanyInformation', 'The cost auditor is not the company itself.', '0,1'),
(48, 'AGE18', 'in-ca:DateOfBirthOfCostAuditor', NULL, NULL, NULL, NULL, NULL, NULL, 'CompanyInformation', 'The cost auditor is at least 18 years old.', '0,1'),
(49, 'DATEAFTER', 'in-ca:DateOfSigningOfCostAuditReport', NULL, 'in-ca:DateOfBoardMeeting', NULL, NULL, NULL, NULL, 'CompanyInformation', 'The report is not signed before the board meeting.', '0,1'),
(50, 'DATEINROW', 'in-ca:DateOfSigningOfCostAuditReport', NULL, 'in-ca:DateOfAppointmentOfCostAuditor', NULL, NULL, NULL, NULL, 'CompanyInformation', 'The report is not signed before the appointment.', '0,1'),
(51, 'CurrentYearOnly', 'in-ca:DateOfBoardMeeting', NULL, NULL, NULL, NULL, NULL, NULL, 'CompanyInformation', 'The date of the board meeting is given for the current year only.', '0,1'),
(52, 'PERCENTRANGE', 'in-ca:CapacityUtilisation', NULL, NULL, NULL, NULL, NULL, NULL, 'QuantitativeInformation', 'The capacity utilisation lies from 0 to 100%.', '0,1'),
(53, 'NONZERODEPENDENCY', 'in-ca:EmployeeCost', NULL, 'in-ca:MaterialCost', NULL, NULL, NULL, NULL, 'CostStatement', 'A cost statement with material cost gives the employee cost.', '0,1'),
(54, 'ROWSIFPOSITIVE', 'in-ca:ValueOfRelatedPartyTransactions', NULL, 'in-ca:DetailsOfRelatedPartyTransactions', NULL, NULL, NULL, NULL, 'RelatedPartyTransactions', 'Related party transactions need their details.', '0,1'),
(55, 'ROWDETAILS', 'in-ca:DetailsOfRelatedPartyTransactions', NULL, 'in-ca:NameOfRelatedParty,in-ca:NatureOfRelationship', NULL, NULL, NULL, NULL, 'RelatedPartyTransactions', 'Each related party row gives the name and relationship.', '0,1'),
(56, 'ADDRESSTYPE', 'in-ca:TypeOfAddress', NULL, NULL, NULL, NULL, NULL, NULL, 'CompanyInformation', 'The address is the registered office.', '0,1'),
(57, 'SHARETOTAL', 'in-ca:ShareOfProductInTurnover', NULL, NULL, NULL, NULL, NULL, NULL, 'QuantitativeInformation', 'The shares of the products total 100%.', '0,1'),
(58, 'PRODUCT', 'in-ca:ValueOfMaterialConsumed', NULL, 'in-ca:QuantityOfMaterialConsumed', 'in-ca:RateOfMaterialConsumed', NULL, NULL, NULL, 'CostStatement', 'The value is the quantity times the rate.', '0,1'),
(59, 'LATESTDATE', 'in-ca:DateOfSigningOfCostAuditReport', NULL, 'in-ca:DateOfAppointmentOfCostAuditor,in-ca:DateOfBoardMeeting,in-ca:DateOfEndOfReportingPeriod', NULL, NULL, NULL, NULL, 'CompanyInformation', 'The report is signed after the other dates.', '0,1'),
(60, 'CATEGORYTOTAL', 'in-ca:DomesticSales', 'in-ca:DetailsOfSales', 'in-ca:SalesValue', 'in-ca:TypeOfSale', NULL, NULL, NULL, 'ProfitabilityStatement', 'Domestic sales match the domestic rows.', '0,1'),
(61, 'EXPORTTOTAL', 'in-ca:ExportSales', 'in-ca:DetailsOfSales', 'in-ca:SalesValue', 'in-ca:TypeOfSale', NULL, NULL, NULL, 'ProfitabilityStatement', 'Export sales match the export rows.', '0,1'),
(62, 'GROUPTOTAL', 'in-ca:SalesValue', 'in-ca:DetailsOfSales', 'in-ca:TypeOfSale', 'in-ca:DomesticSales,in-ca:DomesticOtherSales,in-ca:ExportSales,in-ca:ExportOtherSales,in-ca:CaptiveSales,in-ca:CaptiveOtherSales', NULL, NULL, NULL, 'ProfitabilityStatement', 'The sales rows match the sales totals.', '0,1'),
(63, 'CATEGORYPRESENCE', 'in-ca:TypeOfSale', 'in-ca:DetailsOfSales', NULL, 'in-ca:DomesticSales,in-ca:DomesticOtherSales,in-ca:ExportSales,in-ca:ExportOtherSales,in-ca:CaptiveSales,in-ca:CaptiveOtherSales', NULL, NULL, NULL, 'ProfitabilityStatement', 'Sales totals need rows of their category.', '0,1'),
(64, 'COMPARETOTAL', 'in-ca:CostOfSales', NULL, 'in-ca:CostOfProduction', NULL, NULL, NULL, NULL, 'ProfitabilityStatement', 'The cost of sales agrees with the cost of production.', '0,1'),
(65, 'PARTSUM', 'in-ca:NetSalesRealisation', NULL, 'in-ca:CostOfSales', 'in-ca:MarginOnSales', NULL, NULL, NULL, 'ProfitabilityStatement', 'Net sales are the cost of sales plus the margin.', '0,1'),
(66, 'DEPENDENCY', 'in-ca:InstalledCapacity', NULL, NULL, NULL, NULL, NULL, NULL, 'QuantitativeInformation', 'The installed capacity must be greater than zero.', '0,1,CA,CC');

-- The editor's concept tree: every element under the heading of its schedule (ParentId), the headings the roots.
-- Element and MemberId repeat the name and id of the element; Balance is given for monetary items.
UPDATE Element SET ParentId = 'in-ca_' || Schedule || 'Abstract', Element = ElementName, MemberId = ElementId;
UPDATE Element SET Balance = CASE WHEN ElementId IN ('in-ca_NetSalesRealisation', 'in-ca_MarginOnSales') THEN 'credit' ELSE 'debit' END WHERE DataType = 'xbrli:monetaryitemtype';
INSERT INTO Element (ElementId, ElementName, Element, MemberId, Label, DataType, ElementType, PeriodType, Schedule, Sequence, IsAbstract, Applicability) VALUES
('in-ca_CompanyInformationAbstract', 'in-ca_CompanyInformationAbstract', 'in-ca_CompanyInformationAbstract', 'in-ca_CompanyInformationAbstract', 'Company information', 'xbrli:stringitemtype', 'item', 'duration', 'CompanyInformation', 1, 1, '0,1,CA,CC'),
('in-ca_ProductDetailsAbstract', 'in-ca_ProductDetailsAbstract', 'in-ca_ProductDetailsAbstract', 'in-ca_ProductDetailsAbstract', 'Product details', 'xbrli:stringitemtype', 'item', 'duration', 'ProductDetails', 2, 1, 'CA,CC'),
('in-ca_QuantitativeInformationAbstract', 'in-ca_QuantitativeInformationAbstract', 'in-ca_QuantitativeInformationAbstract', 'in-ca_QuantitativeInformationAbstract', 'Quantitative information', 'xbrli:stringitemtype', 'item', 'duration', 'QuantitativeInformation', 3, 1, '0,1,CA,CC'),
('in-ca_CostStatementAbstract', 'in-ca_CostStatementAbstract', 'in-ca_CostStatementAbstract', 'in-ca_CostStatementAbstract', 'Cost statement', 'xbrli:stringitemtype', 'item', 'duration', 'CostStatement', 4, 1, '0,CA'),
('in-ca_ProfitabilityStatementAbstract', 'in-ca_ProfitabilityStatementAbstract', 'in-ca_ProfitabilityStatementAbstract', 'in-ca_ProfitabilityStatementAbstract', 'Profitability statement', 'xbrli:stringitemtype', 'item', 'duration', 'ProfitabilityStatement', 5, 1, '0,1,CA,CC');

-- The members of the product axis under it (ElementType domainitem; the axis has DataType domaintypedimension):
-- the details of the product table list them, each member chosen there adds a column.
INSERT INTO Element (ElementId, ElementName, Element, MemberId, ParentId, Label, ElementType, PeriodType, Schedule, Sequence, IsAbstract, Applicability) VALUES
('in-ca_AllProductsMember', 'in-ca_AllProductsMember', 'in-ca_AllProductsMember', 'in-ca_AllProductsMember', 'in-ca_ProductAxis', 'All products [domain]', 'domainitem', 'duration', 'ProductDetails', 201, 1, 'CA,CC'),
('in-ca_ProductOneMember', 'in-ca_ProductOneMember', 'in-ca_ProductOneMember', 'in-ca_ProductOneMember', 'in-ca_AllProductsMember', 'Product 1 [member]', 'domainitem', 'duration', 'ProductDetails', 202, 1, 'CA,CC'),
('in-ca_ProductTwoMember', 'in-ca_ProductTwoMember', 'in-ca_ProductTwoMember', 'in-ca_ProductTwoMember', 'in-ca_AllProductsMember', 'Product 2 [member]', 'domainitem', 'duration', 'ProductDetails', 203, 1, 'CA,CC');
