-- Base de dados do dispositivo (cachedb.s3db): as tabelas que DBHelper/DBOpenHelper usam.
CREATE TABLE config (id INTEGER PRIMARY KEY AUTOINCREMENT, dh_ultima_atualizacao TEXT, frequencia_atualizacao INTEGER, dh_atualizacao_container TEXT);
CREATE TABLE usuario (id INTEGER PRIMARY KEY AUTOINCREMENT, login TEXT, senha TEXT, dh_atualizacao TEXT, cns TEXT, data_nascimento TEXT, cbo TEXT, ultimo_logado BOOLEAN DEFAULT 0);
CREATE TABLE user_container (id_usuario INTEGER, id_container INTEGER);
CREATE TABLE container (id INTEGER PRIMARY KEY AUTOINCREMENT, titulo TEXT, obrigatorio INTEGER, tipo INTEGER, descricao TEXT, ordem INTEGER, repetivel INTEGER, container_id INTEGER, estrutura BLOB, hidden INTEGER);
CREATE TABLE instancia (id INTEGER PRIMARY KEY AUTOINCREMENT, id_server INTEGER DEFAULT 0, dh_criacao TEXT, dh_alteracao TEXT, enviado INTEGER DEFAULT 0, latitude INTEGER DEFAULT 0, longitude INTEGER DEFAULT 0, descricao TEXT, identificacao TEXT, status INTEGER DEFAULT 1, usuario_id INTEGER, container_id INTEGER);
CREATE TABLE valor (id INTEGER PRIMARY KEY AUTOINCREMENT, valor TEXT, dh_criacao TEXT, dh_alteracao TEXT, linha INTEGER, instancia_id INTEGER, componente_id INTEGER, container_id INTEGER, container_repetivel_id INTEGER, titulo_container TEXT, titulo_componente TEXT);
CREATE TABLE status (id_status INTEGER, dt_sinc TEXT, qtd_questionarios INTEGER);
CREATE TABLE info_aparelho (cnes TEXT, competencia TEXT, estabelecimento TEXT, tipo_equipe TEXT, subtipo_equipe TEXT, equipe TEXT, co_equipe TEXT, serial TEXT, cod_ibge TEXT, municipio TEXT, uf TEXT);
CREATE TABLE info_paciente (cns TEXT PRIMARY KEY, nome TEXT, data_nascimento TEXT, nacionalidade TEXT, raca_cor TEXT, etnia TEXT, nome_mae TEXT, nome_responsavel TEXT, municipio_residencia TEXT, uf TEXT, cd_ibge_municipio TEXT, cep TEXT, endereco TEXT, complemento TEXT, tel_celular TEXT, tel_contato TEXT, sexo TEXT, nu_prontuario TEXT, cnes TEXT, id_equipe TEXT, dh_atualizacao TEXT);

-- Tabelas de consulta do SIGTAP e do SGAS
CREATE TABLE sigtap_cid (co_cid TEXT PRIMARY KEY, no_cid TEXT, tp_agravo TEXT, tp_sexo TEXT);
CREATE TABLE sigtap_ocupacao (co_ocupacao TEXT PRIMARY KEY, no_ocupacao TEXT);
CREATE TABLE sigtap_procedimento (co_procedimento TEXT PRIMARY KEY, no_procedimento TEXT, tp_complexidade TEXT, tp_sexo TEXT, qt_maxima_execucao INTEGER, qt_dias_permanencia INTEGER, qt_pontos INTEGER, vl_idade_minima INTEGER, vl_idade_maxima INTEGER, vl_sh NUMERIC, vl_sa NUMERIC, vl_sp NUMERIC, co_financiamento INTEGER, co_rubrica NUMERIC, dt_competencia TEXT);
CREATE TABLE sigtap_procedimento_cid (co_procedimento TEXT, co_cid TEXT, st_principal TEXT, dt_competencia TEXT, PRIMARY KEY (co_procedimento, co_cid));
CREATE TABLE sigtap_procedimento_raasad (co_procedimento TEXT PRIMARY KEY, no_procedimento TEXT);
CREATE TABLE sigtap_servico (co_servico TEXT PRIMARY KEY, no_servico TEXT, dt_competencia TEXT);
CREATE TABLE sigtap_servico_classificacao (co_servico TEXT, co_classificacao TEXT, no_classificacao TEXT, dt_competencia TEXT, PRIMARY KEY (co_servico, co_classificacao));
CREATE TABLE sgas_nacionalidade (co_nacionalidade TEXT PRIMARY KEY, ds_nacionalidade TEXT);
CREATE TABLE sgas_tribo_indigena (co_tribo_indigena TEXT PRIMARY KEY, no_tribo_indigena TEXT);

-- Aparelho novo, base zerada; usa os formulários já guardados sem perguntar ao servidor a cada entrada.
INSERT INTO status (id_status, dt_sinc, qtd_questionarios) VALUES (1, '', 0);
INSERT INTO config (id, dh_ultima_atualizacao, frequencia_atualizacao, dh_atualizacao_container) VALUES (1, '20150101 00:00:00', 0, '20150101 00:00:00');
