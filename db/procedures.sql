-- The product's stored procedures whose work the code makes plain, in their plainest SQLite form.
-- On SQLite, THRDAL runs `EXEC name args` when name is here: the arguments (@parameters of the
-- command, 'literals' or numbers) are bound by position to the names in params, then the body's
-- statements run; what its last select returns is what ExecuteScalar and ExecuteReader give.
-- The tables the bodies use are in 00-base.sql (A01, WebGrid*) and perform.sql (WebSequences).
CREATE TABLE sysprocedures (name NVARCHAR(100) COLLATE NOCASE PRIMARY KEY, params NVARCHAR(400) COLLATE NOCASE, body NVARCHAR(4000) COLLATE NOCASE);

INSERT INTO sysprocedures (name, params, body) VALUES
-- staff log-in: the user's A0188 when the user name and the stored password (EncryptCommonPassword) match
('CheckIn', '@UserName,@PassWord',
 'select A0188 from A01 where A0190 = @UserName and PasswordString = @PassWord and Deleted = 0'),
-- sequence numbers: a sequence not yet in WebSequences starts at 1
('GetNextSeqValue', '@SeqName',
 'insert into WebSequences (SeqName, CurrentValue) select @SeqName, 0 where not exists (select 1 from WebSequences where SeqName = @SeqName);
  update WebSequences set CurrentValue = CurrentValue + 1 where SeqName = @SeqName;
  select CurrentValue from WebSequences where SeqName = @SeqName'),
('GetSeqValue', '@SeqName',
 'select CurrentValue from WebSequences where SeqName = @SeqName'),
-- grid settings, in the rows GridClass.GetPageSize, GetNumRecord and GetFrozenColumnsCount read
('SetGridPageSize', '@FuncCode,@UserId,@PageSize',
 'update WebGridPageSize set Size = @PageSize where Func_Code = @FuncCode and A0188 = @UserId;
  insert into WebGridPageSize (Func_Code, A0188, Size) select @FuncCode, @UserId, @PageSize
   where not exists (select 1 from WebGridPageSize where Func_Code = @FuncCode and A0188 = @UserId)'),
('SetGridNumRecord', '@FuncCode,@UserId,@NumRecord',
 'update WebGridNumRecord set NumRecord = @NumRecord where Func_Code = @FuncCode and A0188 = @UserId;
  insert into WebGridNumRecord (Func_Code, A0188, NumRecord) select @FuncCode, @UserId, @NumRecord
   where not exists (select 1 from WebGridNumRecord where Func_Code = @FuncCode and A0188 = @UserId)'),
('SetGridFrozenColumnsCount', '@FuncCode,@UserId,@FrozenColumnsCount',
 'update WebGridFrozenColumnsCount set FrozenColumnsCount = @FrozenColumnsCount where Func_Code = @FuncCode and A0188 = @UserId;
  insert into WebGridFrozenColumnsCount (Func_Code, A0188, FrozenColumnsCount) select @FuncCode, @UserId, @FrozenColumnsCount
   where not exists (select 1 from WebGridFrozenColumnsCount where Func_Code = @FuncCode and A0188 = @UserId)');
