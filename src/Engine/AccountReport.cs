/*
 * AccountReport specializes ReportBuilder by deciding, row by row and period by period, which
 * report items are kept or suppressed and what values they show. It bases these decisions on the
 * build scope, the report kind and two database tables. The constructors load the flag table that
 * ShouldIncludeItem filters against. GenerateReport must run before IsSuppressed reads item
 * options, because it loads the options table, keys it for lookup and sets useItemOptions.
 * IsSuppressed chains the other rules in a fixed order: hard exclusions, ShouldIncludeItem,
 * per-item options, HasEmittedKey and IsFinancialStatementAccount. OnRowProcessed fills value
 * columns from settings, company data and the report dates.
 */
using System;
using System.Data;
using System.Linq;

public sealed class AccountReport : ReportBuilder
{
	/// <summary>
	/// Null until GenerateReport runs with applyItemOptions true; then its primary key is set so
	/// IsSuppressed can look rows up with Rows.Find.
	/// </summary>
	private DataTable itemOptions;
	/// <summary>
	/// Loaded once per instance by either constructor and queried with DataTable.Select in
	/// ShouldIncludeItem.
	/// </summary>
	private DataTable itemFlags;
	/// <summary>
	/// Guards every read of itemOptions in IsSuppressed, so the table is never touched while it is
	/// still null.
	/// </summary>
	private bool useItemOptions = false;

	/// <summary>
	/// The flag table is queried during construction, so creating an instance already needs a
	/// working database provider.
	/// </summary>
	public AccountReport() : base()
	{
		this.itemFlags = null;
		IDatabase database = ProviderFactory.CreateProvider(true);
		string select = StringTable.ku(2103447735);
		itemFlags = database.QueryTable(select);
	}

	/// <summary>
	/// Same loading as the parameterless constructor; only the path passed to the base differs.
	/// </summary>
	public AccountReport(string path) : base(path)
	{
		this.itemFlags = null;
		IDatabase database = ProviderFactory.CreateProvider(true);
		string select = StringTable.ku(2103447735);
		itemFlags = database.QueryTable(select);
	}

	/// <summary>
	/// Returns the flag table loaded at construction itself, not a filtered view of it.
	/// </summary>
	public override DataTable __nccabdada7ed6edb08d570777()
	{
		return this.itemFlags;
	}

	/// <summary>
	/// With force true the result is always false. Otherwise a code is excluded only when tableName
	/// is in TableNamesA and at least one of the two types is missing from ColumnNamesB; a
	/// tableName outside TableNamesA is never excluded.
	/// </summary>
	public override bool IsExcludedCode(string name, string firstType, string secondType, string tableName, bool force)
	{
		if (!force)
		{
			if (Array.IndexOf(LookupTables.TableNamesA, tableName) >= 0)
			{
				if (Array.IndexOf(LookupTables.ColumnNamesB, firstType) >= 0 && Array.IndexOf(LookupTables.ColumnNamesB, secondType) >= 0)
				{
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Flag rows are checked first, then the scope-specific lists; any item no rule rejects falls
	/// through to true, and so does every item in a scope other than Consolidated or Standalone.
	/// </summary>
	public override bool ShouldIncludeItem(string name, string type, bool isCurrentPeriod)
	{
		// The name goes through the same three character replacements that IsSuppressed uses for
		// its Rows.Find key, then is escaped and wrapped into a Select filter. A matching flag row
		// with the marked value drops the item in Consolidated scope or for a non-current period;
		// otherwise the loop goes on.
		foreach (DataRow dataRow in this.itemFlags.Select(StringTable.ku(2103621574) + SqlEscaper.Escape(name.Replace(StringTable.ku(2103596943), StringTable.ku(2103598636)).Replace(StringTable.ku(2103596990), StringTable.ku(2103598627)).Replace(StringTable.ku(2103598713), StringTable.ku(2103598703))) + StringTable.ku(2103599985)))
		{
			if (ValueConverter.bpf(dataRow[StringTable.ku(2103597056)]).ToLower() == StringTable.ku(2103669924).ToLower())
			{
				if (this.Scope == ReportFactory.BuildMode.Consolidated)
				{
					return false;
				}
				if (!isCurrentPeriod)
				{
					return false;
				}
			}
		}

		// Order matters: the type-prefix test comes before the name allow-lists, so an item with
		// that type prefix is dropped unless its name is in ColumnNamesE, even if ColumnNamesF
		// lists it.
		if (this.Scope == ReportFactory.BuildMode.Consolidated)
		{
			if (type.ToLower().StartsWith(StringTable.ku(2103447796).ToLower()) && Array.IndexOf(LookupTables.ColumnNamesE, name) < 0)
			{
				return false;
			}
			else if (Array.IndexOf(LookupTables.ColumnNamesF, name) >= 0)
			{
				return true;
			}
			else if (Array.IndexOf(LookupTables.ColumnNamesD, name) >= 0)
			{
				if (isCurrentPeriod)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (Array.IndexOf(LookupTables.ColumnNamesA, type) >= 0)
			{
				return false;
			}
			else if (Array.IndexOf(LookupTables.TableNamesB, type) >= 0)
			{
				if (!isCurrentPeriod)
				{
					return false;
				}
			}
			else if (Char.IsDigit(type[type.Length - 1]))
			{
				string baseType = type;

				while (Char.IsDigit(baseType[baseType.Length - 1]))
				{
					baseType = baseType.Substring(0, baseType.Length - 1);
				}

				// The stripped type no longer ends in a digit, so this recursion takes one extra
				// level at most; the flag rows are checked again for the same name.
				return this.ShouldIncludeItem(name, baseType, isCurrentPeriod);
			}
		}
		else if (this.Scope == ReportFactory.BuildMode.Standalone)
		{
			if (Array.IndexOf(LookupTables.ColumnNamesB, name) >= 0)
			{
				return true;
			}
			else if (Array.IndexOf(LookupTables.ColumnNamesC, name) >= 0)
			{
				if (isCurrentPeriod)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
			else if (Array.IndexOf(LookupTables.SingleTableName, type) >= 0)
			{
				return false;
			}
			else if (Array.IndexOf(LookupTables.TableNamesA, type) >= 0)
			{
				if (!isCurrentPeriod)
				{
					return false;
				}
			}
			else if (Char.IsDigit(type[type.Length - 1]))
			{
				string baseType = type;

				while (Char.IsDigit(baseType[baseType.Length - 1]))
				{
					baseType = baseType.Substring(0, baseType.Length - 1);
				}

				return this.ShouldIncludeItem(name, baseType, isCurrentPeriod);
			}
		}

		return true;
	}

	/// <summary>
	/// The input is lowercased before it is compared; three source names share one result, and any
	/// other name gets defaultName back.
	/// </summary>
	public override string MapTypeName(string typeName, string defaultName)
	{
		typeName = typeName.ToLower();

		if (typeName == StringTable.ku(2103614730))
		{
			return StringTable.ku(2103618529);
		}
		else if (typeName == StringTable.ku(2103614857))
		{
			return StringTable.ku(2103669901);
		}
		else if (typeName == StringTable.ku(2103614749) || typeName == StringTable.ku(2103614839) || typeName == StringTable.ku(2103614814))
		{
			return StringTable.ku(2103618540);
		}
		else
		{
			return defaultName;
		}
	}

	/// <summary>
	/// Length 100 applies to the same names that MapTypeName maps to its second and third results;
	/// every other name keeps defaultLength.
	/// </summary>
	public override int AdjustLength(string typeName, int defaultLength)
	{
		typeName = typeName.ToLower();

		if (typeName == StringTable.ku(2103614857))
		{
			return 100;
		}
		else if (typeName == StringTable.ku(2103614749) || typeName == StringTable.ku(2103614839) || typeName == StringTable.ku(2103614814))
		{
			return 100;
		}
		else
		{
			return defaultLength;
		}
	}

	/// <summary>
	/// itemOptions is reset on every call, so a table from an earlier run is never used when
	/// applyItemOptions is false. Kind and the flag are stored before the base call, so they are
	/// already set while the base run is in progress.
	/// </summary>
	public override bool GenerateReport(bool preview, DataTable accounts, DataTable items, DataTable periods, DataTable values, DataTable settings, string sourcePath,
		string targetPath, ReportFactory.ReportType reportType, bool applyItemOptions, string language, out string result)
	{
		this.itemOptions = null;
		this.Kind = reportType;
		this.useItemOptions = applyItemOptions;

		if (applyItemOptions)
		{
			IDatabase database = ProviderFactory.CreateProvider(true);
			string select = StringTable.ku(2103448426);
			itemOptions = database.QueryTable(select);
			// Rows.Find in IsSuppressed needs this primary key. Duplicate values in the key column
			// would make setting the key throw.
			this.itemOptions.PrimaryKey = new DataColumn[] { this.itemOptions.Columns[StringTable.ku(2103670529)] };
		}

		return base.GenerateReport(preview, accounts, items, periods, values, settings, sourcePath, targetPath, reportType, applyItemOptions, language, out result);
	}


	protected override LocalCatalogResolver __nacadabf6c0a06900bebdca4f()
	{
		return base.__nacadabf6c0a06900bebdca4f();
	}


	/// <summary>
	/// True means the row is left out for this period. The checks run in a fixed order, and the
	/// first one that decides returns at once.
	/// </summary>
	protected override bool IsSuppressed(DataRow row, string period, bool force)
	{
		// The type with its last character removed, e.g. "asset1" becomes "asset"; it is used only
		// as a second candidate for IsFinancialStatementAccount. The type value must be non-empty,
		// or Substring gets a negative length and throws.
		string trimmedType = ValueConverter.bpf(row[StringTable.ku(2103631499)]).Substring(0, ValueConverter.bpf(row[StringTable.ku(2103631499)]).Length - 1);
		DataRow optionRow = null;

		// Hard exclusions come before any other rule and cannot be overridden later.
		if (ValueConverter.boy(row[StringTable.ku(2103599793)]) || ValueConverter.bpf(row[StringTable.ku(2103593603)]).ToLower() == StringTable.ku(2103617620))
		{
			return true;
		}

		if (this.useItemOptions)
		{
			// The key uses the same three replacements as ShouldIncludeItem. optionRow stays null
			// when options are off or nothing matches, and the options branch below then never
			// runs.
			optionRow = this.itemOptions.Rows.Find(ValueConverter.bpf(row[StringTable.ku(2103601203)]).Replace(StringTable.ku(2103596943), StringTable.ku(2103598636)).Replace(StringTable.ku(2103596990), StringTable.ku(2103598627)).Replace(StringTable.ku(2103598713), StringTable.ku(2103598703)));
		}

		// Detailed and paired reports always drop this one period value, whatever the row.
		if (this.IsDetailed || this.IsPaired)
		{
			if (period == StringTable.ku(2103621399))
			{
				return true;
			}
		}

		// period == this.Period is what marks the current period for ShouldIncludeItem.
		if (!this.ShouldIncludeItem(ValueConverter.bpf(row[StringTable.ku(2103601203)]), ValueConverter.bpf(row[StringTable.ku(2103631499)]), period == this.Period))
		{
			return true;
		}

		if (period == StringTable.ku(2103621399))
		{
			if (ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower() == StringTable.ku(2103670551).ToLower() || ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower() == StringTable.ku(2103448532).ToLower()
				|| ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower() == StringTable.ku(2103670642).ToLower() || ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower() == StringTable.ku(2103670609).ToLower()
				|| ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower() == StringTable.ku(2103670703).ToLower())
			{
				return true;
			}
		}

		// For these two names, a balance sheet drops the row when the period amount is zero or
		// negative.
		if (ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower() == StringTable.ku(2103620257).ToLower() || ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower() == StringTable.ku(2103620235).ToLower())
		{
			if (this.Kind == ReportFactory.ReportType.BalanceSheet)
			{
				if (ValueConverter.bpa(row[StringTable.ku(2103599756) + period]) <= 0)
				{
					return true;
				}
			}
		}

		// The options branch is entered when the period flag is false, or when it is true and both
		// period value columns pass the box check.
		if (!ValueConverter.boy(row[StringTable.ku(2103599775) + period]) || (ValueConverter.boy(row[StringTable.ku(2103599775) + period]) && ValueConverter.box(row[StringTable.ku(2103599756) + period]) && ValueConverter.box(
			row[StringTable.ku(2103592414) + period])))
		{
			// The branch also needs options on, the box check, a non-marked row kind, a key not
			// yet emitted and a matching option row. Every path inside it returns, so the code
			// below runs only when this guard fails.
			if (this.useItemOptions && ValueConverter.box(row[StringTable.ku(2103622035)]) && ValueConverter.bpf(row[StringTable.ku(2103601172)]).ToLower() != StringTable.ku(2103621855).ToLower()
				&& !this.HasEmittedKey(row, period) && !(optionRow == null))
			{
				// The option value decides by scope: the first value drops the row outside
				// Standalone, the second outside Consolidated, and the third for non-current
				// periods.
				if (ValueConverter.bpf(optionRow[StringTable.ku(2103674944)]).ToLower() == StringTable.ku(2103597142).ToLower() &&
					this.Scope != ReportFactory.BuildMode.Standalone)
				{
					return true;
				}
				else if (ValueConverter.bpf(optionRow[StringTable.ku(2103674944)]).ToLower() == StringTable.ku(2103597228).ToLower() && this.Scope != ReportFactory.BuildMode.Consolidated)
				{
					return true;
				}
				else if (ValueConverter.bpf(optionRow[StringTable.ku(2103674944)]).ToLower() == StringTable.ku(2103597297).ToLower() && period != this.Period)
				{
					return true;
				}
				else if (ValueConverter.bpf(row[StringTable.ku(2103601203)]) == StringTable.ku(2103670664) && period == this.Period)
				{
					return false;
				}
				else if (!ReportBuilder.IsNumericTypeName(ValueConverter.bpf(row[StringTable.ku(2103592428)])))
				{
					return true;
				}
				else if (ValueConverter.bpf(row[StringTable.ku(2103601172)]).ToLower() != StringTable.ku(2103621855).ToLower() && period == StringTable.ku(2103621399))
				{
					return true;
				}
				else if (period == StringTable.ku(2103621399) && row[StringTable.ku(2103631499)].ToString() != StringTable.ku(2103448125))
				{
					return true;
				}
				else
				{
					// As a last step, only financial-statement reports keep a row whose full or
					// trimmed type is recognised; all other rows here are dropped.
					if (this.Kind == ReportFactory.ReportType.FinancialStatements)
					{
						if (IsFinancialStatementAccount(ValueConverter.bpf(row[StringTable.ku(2103631499)])) || IsFinancialStatementAccount(trimmedType))
						{
							return false;
						}
					}

					return true;
				}
			}
		}

		// This named row is always kept in the current period; it is tested first so the rules
		// below cannot drop it.
		if (ValueConverter.bpf(row[StringTable.ku(2103601203)]) == StringTable.ku(2103670664) && period == this.Period)
		{
			return false;
		}
		else if (ValueConverter.boy(row[StringTable.ku(2103599775) + period]) && ValueConverter.box(row[StringTable.ku(2103599756) + period]) && ValueConverter.box(row[StringTable.ku(2103592414) + period]))
		{
			return true;
		}
		else if (!ValueConverter.boy(row[StringTable.ku(2103599775) + period]) || this.HasEmittedKey(row, period))
		{
			return true;
		}
		else if (ValueConverter.boy(row[StringTable.ku(2103599775) + period]) && ValueConverter.bpf(row[StringTable.ku(2103601172)]).ToLower() == StringTable.ku(2103621855).ToLower())
		{
			return true;
		}
		else
		{
			// && binds tighter than ||: the row is dropped if neither type form is recognised, or
			// if its lowercased name is in ExcludedNamesA.
			if (this.Kind == ReportFactory.ReportType.FinancialStatements)
			{
				if (!IsFinancialStatementAccount(ValueConverter.bpf(row[StringTable.ku(2103631499)])) && !IsFinancialStatementAccount(trimmedType) ||
					Array.IndexOf(LookupTables.ExcludedNamesA, ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower()) > -1)
				{
					return true;
				}
			}
		}

		return false;
	}

	/// <summary>
	/// The key is built as group, separator, name, separator, period. Rows of the marked kind use a
	/// fixed period string instead, so all their periods share one key. Without a group column the
	/// key starts with the separator.
	/// </summary>
	protected override bool HasEmittedKey(DataRow row, string period)
	{
		if (row.Table.Columns.Contains(StringTable.ku(2103601172)))
		{
			if (ValueConverter.bpf(row[StringTable.ku(2103601172)]).ToLower() == StringTable.ku(2103621855).ToLower())
			{
				period = StringTable.ku(2103621399);
			}
		}

		if (row.Table.Columns.Contains(StringTable.ku(2103600086)))
		{
			return this.FieldKeys.ContainsKey(ValueConverter.bpf(row[StringTable.ku(2103600086)]) + StringTable.ku(2103631726) + ValueConverter.bpf(row[StringTable.ku(2103601203)]) + StringTable.ku(2103631726) + period);
			
		}
		else
		{
			return this.FieldKeys.ContainsKey(StringTable.ku(2103631726) + ValueConverter.bpf(row[StringTable.ku(2103601203)]) + StringTable.ku(2103631726) + period);
		}
	}


	/// <summary>
	/// Accepts any code, including null.
	/// </summary>
	public bool IsSupported(string code)
	{
		return true;
	}

	/// <summary>
	/// Reports every code as enabled.
	/// </summary>
	public bool IsEnabled(string code)
	{
		return true;
	}

	/// <summary>
	/// Both sides are lowercased, so the membership test against the fixed list ignores case; any
	/// other type returns false.
	/// </summary>
	public bool IsFinancialStatementAccount(string type)
	{
		type = type.ToLower();

		if (type == StringTable.ku(2103448125).ToLower() || type == StringTable.ku(2103448145).ToLower() || type == StringTable.ku(2103448305).ToLower() || type == StringTable.ku(2103617907).ToLower() ||
			type == StringTable.ku(2103619276).ToLower() ||
			type == StringTable.ku(2103450896).ToLower() || type == StringTable.ku(2103451057).ToLower() || type == StringTable.ku(2103451095).ToLower() || type == StringTable.ku(2103450728).ToLower() ||
			type == StringTable.ku(2103450766).ToLower() ||
			type == StringTable.ku(2103451439).ToLower() || type == StringTable.ku(2103451473).ToLower() || type == StringTable.ku(2103451634).ToLower() || type == StringTable.ku(2103451141).ToLower() ||
			type == StringTable.ku(2103451307).ToLower() ||
			type == StringTable.ku(2103451353).ToLower() || type == StringTable.ku(2103449941).ToLower() || type == StringTable.ku(2103450053).ToLower() || type == StringTable.ku(2103449724).ToLower() ||
			type == StringTable.ku(2103449850).ToLower() ||
			type == StringTable.ku(2103450397).ToLower() || type == StringTable.ku(2103450527).ToLower() || type == StringTable.ku(2103450211).ToLower() || type == StringTable.ku(2103450245).ToLower() ||
			type == StringTable.ku(2103502126).ToLower() ||
			type == StringTable.ku(2103502167).ToLower() || type == StringTable.ku(2103502326).ToLower() || type == StringTable.ku(2103501837).ToLower() || type == StringTable.ku(2103501999).ToLower() ||
			type == StringTable.ku(2103502629).ToLower() ||
			type == StringTable.ku(2103502660).ToLower() || type == StringTable.ku(2103502827).ToLower() || type == StringTable.ku(2103502348).ToLower() || type == StringTable.ku(2103502516).ToLower() ||
			type == StringTable.ku(2103502559).ToLower() ||
			type == StringTable.ku(2103501151).ToLower() || type == StringTable.ku(2103500835).ToLower() || type == StringTable.ku(2103500919).ToLower() || type == StringTable.ku(2103500994).ToLower() ||
			type == StringTable.ku(2103501664).ToLower() ||
			type == StringTable.ku(2103501697).ToLower() || type == StringTable.ku(2103501782).ToLower() || type == StringTable.ku(2103501380).ToLower() || type == StringTable.ku(2103501554).ToLower() ||
			type == StringTable.ku(2103504152).ToLower() ||
			type == StringTable.ku(2103504315).ToLower() || type == StringTable.ku(2103504339).ToLower() || type == StringTable.ku(2103503976).ToLower() || type == StringTable.ku(2103504009).ToLower() ||
			type == StringTable.ku(2103504676).ToLower() ||
			type == StringTable.ku(2103504729).ToLower() || type == StringTable.ku(2103504891).ToLower() || type == StringTable.ku(2103504405).ToLower() || type == StringTable.ku(2103504513).ToLower() ||
			type == StringTable.ku(2103503122).ToLower() ||
			type == StringTable.ku(2103447796).ToLower() || type == StringTable.ku(2103503288).ToLower() || type == StringTable.ku(2103503327).ToLower() || type == StringTable.ku(2103502973).ToLower() ||
			type == StringTable.ku(2103503090).ToLower() ||
			type == StringTable.ku(2103503632).ToLower() || type == StringTable.ku(2103503807).ToLower() || type == StringTable.ku(2103503836).ToLower() || type == StringTable.ku(2103503425).ToLower())
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// The label is wrapped between two fixed strings and replaces every occurrence of one
	/// substring in the row's group value.
	/// </summary>
	protected override string GetGroupKey(DataRow row, string label)
	{
		string preferedLabel = StringTable.ku(2103596954) + label + StringTable.ku(2103671236);
		return ValueConverter.bpf(row[StringTable.ku(2103600086)]).Replace(StringTable.ku(2103599810), preferedLabel);
	}

	/// <summary>
	/// A special name in balance-sheet or P&amp;L reports gets a fixed accessor. Otherwise the kind
	/// of the type row picks the source: fixed kinds use the lowercased value, token and marker
	/// kinds a scaled number, flag kinds the second column, and all others the raw value.
	/// </summary>
	protected override string GetAccessorName(DataRow row, DataRow typeRow, string period)
	{
		if (ValueConverter.bpf(row[StringTable.ku(2103601203)]) == StringTable.ku(2103670664))
		{
			if (this.Kind == ReportFactory.ReportType.BalanceSheet || this.Kind == ReportFactory.ReportType.PL)
			{
				return StringTable.ku(2103674969);
			}
		}

		if (ReportBuilder.IsFixedKind(ValueConverter.bpf(typeRow[StringTable.ku(2103592428)])))
		{
			return ValueConverter.bpf(row[StringTable.ku(2103599756) + period]).ToLower();
		}
		else if (ReportBuilder.IsTokenKind(ValueConverter.bpf(typeRow[StringTable.ku(2103592428)])) || ReportBuilder.IsMarkerKind(ValueConverter.bpf(typeRow[StringTable.ku(2103592428)])))
		{
			// The value is divided by 100 and rounded to four decimals: 1234.56789 gives
			// 12.3456789 and then "12.3457".
			return Decimal.Round(ValueConverter.boz(row[StringTable.ku(2103599756) + period]) / 100, 4).ToString();
		}
		else if (ReportBuilder.IsFlagKind(ValueConverter.bpf(typeRow[StringTable.ku(2103592428)])))
		{
			return ValueConverter.bpf(row[StringTable.ku(2103592414) + period]);
		}
		else
		{
			return ValueConverter.bpf(row[StringTable.ku(2103599756) + period]);
		}
	}

	/// <summary>
	/// While AppSettingsStore is active, one name is replaced by a fixed string; another name has
	/// its value multiplied by 100. All other values pass through unchanged.
	/// </summary>
	protected override string ApplyDecoration(DataRow row, DataRow typeRow, string period, string value)
	{
		if (AppSettingsStore.IsActive)
		{
			if (ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower() == StringTable.ku(2103667970).ToLower())
			{
				return StringTable.ku(2103667992);
			}
		}

		if (ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower() == StringTable.ku(2103503600).ToLower())
		{
			return ValueConverter.bpf(ValueConverter.bpa(value) * 100);
		}

		return value;
	}

	/// <summary>
	/// Only rows whose type column matches one fixed value are filled. The lowercased name picks
	/// the source, and each assignment returns at once; unmatched names and empty sources leave the
	/// row unchanged.
	/// </summary>
	public override void OnRowProcessed(DataRow row, DataRow settingsRow, DataRow companyRow, string period, DateTime startDate, DateTime endDate, ReportFactory.BuildMode mode)
	{
		string name = ValueConverter.bpf(row[StringTable.ku(2103601203)]).ToLower();

		if (ValueConverter.bpf(row[StringTable.ku(2103602752)]).ToLower() == StringTable.ku(2103447796).ToLower())
		{
			if (name == StringTable.ku(2103667970).ToLower() || name == StringTable.ku(2103675076).ToLower())
			{
				if (period == this.Period)
				{
					if (!ValueConverter.bow(settingsRow[StringTable.ku(2103670945)]))
					{
						row[StringTable.ku(2103599756) + period] = ValueConverter.bpf(settingsRow[StringTable.ku(2103670945)]);
						return;
					}
				}
			}
			else if (name == StringTable.ku(2103620221).ToLower() || name == StringTable.ku(2103675680).ToLower())
			{
				if (period == this.Period)
				{
					if (!ValueConverter.bow(settingsRow[StringTable.ku(2103631704)]))
					{
						row[StringTable.ku(2103599756) + period] = ValueConverter.bpf(settingsRow[StringTable.ku(2103631704)]);
						return;
					}
				}
			}
			else if (name == StringTable.ku(2103670960).ToLower())
			{
				if (period == this.Period)
				{
					if (!ValueConverter.bow(settingsRow[StringTable.ku(2103670941)]))
					{
						row[StringTable.ku(2103599756) + period] = ValueConverter.bpf(settingsRow[StringTable.ku(2103670941)]);
						return;
					}
				}
			}
			else if (name == StringTable.ku(2103608819).ToLower() || name == StringTable.ku(2103675752).ToLower())
			{
				if (period == this.Period)
				{
					if (!ValueConverter.bow(settingsRow[StringTable.ku(2103671019)]))
					{
						if (period == this.Period)
						{
							row[StringTable.ku(2103599756) + period] = ValueConverter.bpf(settingsRow[StringTable.ku(2103671019)]);
							return;
						}
					}
				}
			}
			else if (name == StringTable.ku(2103671029).ToLower())
			{
				if (period == this.Period)
				{
					if (!ValueConverter.bow(settingsRow[StringTable.ku(2103670994)]))
					{
						row[StringTable.ku(2103599756) + period] = ValueConverter.bpf(settingsRow[StringTable.ku(2103670994)]);
						return;
					}
				}
			}
			else if (name == StringTable.ku(2103671589).ToLower())
			{
				// Written for every period: start and end dates in the same format, joined by a
				// separator.
				row[StringTable.ku(2103599756) + period] = startDate.ToString(StringTable.ku(2103586083)) + StringTable.ku(2103579387) + endDate.ToString(StringTable.ku(2103586083));
				return;
			}
			else if (name == StringTable.ku(2103671574).ToLower() || name == StringTable.ku(2103675836).ToLower())
			{
				// The company field is only checked here; the value written is the formatted start
				// date.
				if (!ValueConverter.bow(companyRow[StringTable.ku(2103631118)]))
				{
					row[StringTable.ku(2103599756) + period] = startDate.ToString(StringTable.ku(2103619600));
					return;
				}
			}
			else if (name == StringTable.ku(2103671677).ToLower() || name == StringTable.ku(2103675881).ToLower())
			{
				// The end date is written for every period, with no source check.
				row[StringTable.ku(2103599756) + period] = endDate.ToString(StringTable.ku(2103619600));
				return;
			}
			else if (name == StringTable.ku(2103671718).ToLower())
			{
				if (period == this.Period)
				{
					// Writes the build mode's enum name, e.g. "Consolidated".
					row[StringTable.ku(2103599756) + period] = mode.ToString();
					return;
				}
			}
			else if (name == StringTable.ku(2103671701).ToLower() || name == StringTable.ku(2103675856).ToLower())
			{
				if (period == this.Period)
				{
					row[StringTable.ku(2103599756) + period] = StringTable.ku(2103586291);
					return;
				}
			}
			else if (name == StringTable.ku(2103671751).ToLower() || name == StringTable.ku(2103675448).ToLower())
			{
				if (period == this.Period)
				{
					if (!ValueConverter.bow(companyRow[StringTable.ku(2103630021)]))
					{
						row[StringTable.ku(2103599756) + period] = ValueConverter.bpf(companyRow[StringTable.ku(2103630021)]);
						return;
					}
				}
			}
			else if (name == StringTable.ku(2103671354).ToLower())
			{
				if (period == this.Period)
				{
					if (!ValueConverter.bow(companyRow[StringTable.ku(2103671323)]))
					{
						row[StringTable.ku(2103599756) + period] = ValueConverter.bpf(companyRow[StringTable.ku(2103671323)]);
						return;
					}
				}
			}
			else if (name == StringTable.ku(2103671396).ToLower())
			{
				if (period == this.Period)
				{
					if (!ValueConverter.bow(companyRow[StringTable.ku(2103671370)]))
					{
						row[StringTable.ku(2103599756) + period] = ValueConverter.bpf(companyRow[StringTable.ku(2103671370)]);
						return;
					}
				}
			}
			else if (name == StringTable.ku(2103671387).ToLower())
			{
				if (period == this.Period)
				{
					if (!ValueConverter.bow(companyRow[StringTable.ku(2103671487)]))
					{
						// A company value equal to the marker string, ignoring case, is written as
						// an empty string; any other value is copied as is.
						row[StringTable.ku(2103599756) + period] = ValueConverter.bpf(companyRow[StringTable.ku(2103671487)]).ToLower() == StringTable.ku(2103675502) ?
							string.Empty : ValueConverter.bpf(companyRow[StringTable.ku(2103671487)]);
						return;
					}
				}
			}
		}
	}
}
